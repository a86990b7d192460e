using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every event item: a component whose play runs when EventPlayer plays its object.
/// </summary>
public class EventItemBase : MonoBehaviour
{
	int playCount_;
	
	public virtual IEnumerator play(GameObject obj)
	{
		yield break;
	}
	
	public bool isPlayingEvent()
	{
		return playCount_ > 0;
	}
	
	// EventPlayer plays every item through here, so that isPlayingEvent tells while play runs.
	public IEnumerator playEvent(GameObject obj)
	{
		playCount_++;
		yield return EventPlayer.Instance.StartCoroutine(play(obj));
		playCount_--;
	}
}
