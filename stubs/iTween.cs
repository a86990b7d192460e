// Stand-in for iTween and its visual editor's iTweenEvent: a playing tween is an iTween component that
// removes itself when its time is up; nothing is moved.
using UnityEngine;

public class iTween : MonoBehaviour
{
	internal float endTime_;

	void Update()
	{
		if (Time.time >= endTime_) {
			Destroy(this);
		}
	}
}

public class iTweenEvent : MonoBehaviour
{
	public string tweenName = "";
	public float time = 1f;

	public void Play()
	{
		gameObject.AddComponent<iTween>().endTime_ = Time.time + time;
	}
}
