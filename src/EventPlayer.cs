using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent player of the game's events; every event coroutine runs on it, so events outlive the
/// objects that started them.
/// </summary>
public class EventPlayer : MonoBehaviour
{
	int		playAutoEventNum_;
	int		playEventNum_;
	bool	isReserveNextScene_;
	
	// Singleton instance for this class
	private static EventPlayer instance_ = null;
	// Accessor for the _instance member.
	public static EventPlayer Instance
	{
		get { return instance_; }
	}
	
	// Use this for initialization
	void Awake()
	{
		if (instance_ == null) {
			instance_ = this;
			// Persist instance between scenes.
			DontDestroyOnLoad(this);
		} else {
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Plays the event items of the objects one after another, each to its end.
	/// </summary>
	public IEnumerator startAutoEvent(GameObject[] events)
	{
		playAutoEventNum_++;
		foreach(GameObject obj in events){
			foreach(EventItemBase item in obj.GetComponents<EventItemBase>()){
				yield return StartCoroutine(item.playEvent(obj));
			}
		}
		playAutoEventNum_--;
	}
	
	/// <summary>
	/// Plays one item for its caller; no item plays nothing.
	/// </summary>
	public IEnumerator callPlayEvent(GameObject caller, EventItemBase item)
	{
		if(item == null){
			yield break;
		}
		playEventNum_++;
		yield return StartCoroutine(item.playEvent(caller));
		playEventNum_--;
	}
	
	/// <summary>
	/// The value-changed delegate of the game's buttons: a tap plays the event item on the tapped object.
	/// </summary>
	public void callTouchEvent(IUIObject obj)
	{
		StartCoroutine(callPlayEvent(obj.gameObject, obj.gameObject.GetComponent<EventItemBase>()));
	}
	
	public bool isPlaying()
	{
		return playAutoEventNum_ > 0 || playEventNum_ > 0;
	}
	
	public int getPlayAutoEventNum()
	{
		return playAutoEventNum_;
	}
	
	public int getPlayEventNum()
	{
		return playEventNum_;
	}
	
	/// <summary>
	/// Loads the level once the running events have ended.
	/// </summary>
	public IEnumerator reserveLoadLevel(string sceneName)
	{
		isReserveNextScene_ = true;
		while(isPlaying()){
			yield return null;
		}
		yield return Application.LoadLevelAsync(sceneName);
		isReserveNextScene_ = false;
	}
	
	public bool isReserveNextScene()
	{
		return isReserveNextScene_;
	}
}
