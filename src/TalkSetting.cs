using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent settings of the talks; the debug switches loop a talk, cut it short or advance it
/// without a tap.
/// </summary>
public class TalkSetting : MonoBehaviour
{
	public bool DebugLoop;
	public bool DebugTalkCut;
	public bool DebugTalkAutoSend;

	// Singleton instance for this class
	private static TalkSetting instance_ = null;
	// Accessor for the _instance member.
	public static TalkSetting Instance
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
