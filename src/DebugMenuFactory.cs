using UnityEngine;
using System.Collections;

/// <summary>
/// Exists only in debug builds; its presence is what makes a build a debug build (Debug.isDebugBuild).
/// </summary>
public class DebugMenuFactory : MonoBehaviour
{
	// Singleton instance for this class
	private static DebugMenuFactory instance_ = null;
	// Accessor for the _instance member.
	public static DebugMenuFactory Instance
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
