using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent player of the game's events; every event coroutine runs on it, so events outlive the
/// objects that started them.
/// </summary>
public class EventPlayer : MonoBehaviour
{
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
}
