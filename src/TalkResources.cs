using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Persistent holder of the talk scenes' resources; suspended while the background changes.
/// </summary>
public class TalkResources : MonoBehaviour
{
	bool isSuspend_;
	// Talker scenes loaded additively so far, by name.
	List<string> talkerScenes_ = new List<string>();
	
	// Debug switches: moving and scaling talker parts by hand, the step of each, and repeating a
	// held button.
	public bool debugPartsOperate;
	public float debugAddMovePartsValue;
	public float debugAddScalePartsValue;
	public bool debugRepeatButton;
	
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
	
	public bool isLoadedTalkerScene(string sceneName)
	{
		return talkerScenes_.Contains(sceneName);
	}
	
	public void addSetupTalkerScene(string sceneName)
	{
		talkerScenes_.Add(sceneName);
	}
}
