using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent holder of the talk scenes' resources; suspended while the background changes.
/// </summary>
public class TalkResources : MonoBehaviour
{
	bool isSuspend_;
	
	// Singleton instance for this class
	private static TalkResources instance_ = null;
	// Accessor for the _instance member.
	public static TalkResources Instance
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
	
	public void setSuspend(bool flg)
	{
		isSuspend_ = flg;
	}
}
