using UnityEngine;
using System.Collections;

/// <summary>
/// The side banner shown beside the game on most screens; only shows or hides its object.
/// </summary>
public class SideBanner : MonoBehaviour
{
	// Singleton instance for this class
	private static SideBanner instance_ = null;
	// Accessor for the _instance member.
	public static SideBanner Instance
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
	
	public void setActive(bool flg)
	{
		gameObject.SetActiveRecursively(flg);
	}
}
