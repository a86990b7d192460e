using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent full-screen icon that takes every touch while shown; shown while any event blocks.
/// Blocks are counted, so each block(true) needs its block(false).
/// </summary>
public class BlockAllIcon : MonoBehaviour
{
	int		refCnt_;
	Vector3	defaultPos_;
	
	// Singleton instance for this class
	private static BlockAllIcon instance_ = null;
	// Accessor for the _instance member.
	public static BlockAllIcon Instance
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
			defaultPos_ = transform.position;
			gameObject.SetActiveRecursively(false);
		} else {
			Destroy(this.gameObject);
		}
	}
	
	public void block(bool enable)
	{
		refCnt_ += enable ? 1 : -1;
		if(refCnt_ < 0){
			Debug.LogWarning("BlockAllIcon unblocked more than blocked");
			refCnt_ = 0;
		}
		gameObject.SetActiveRecursively(isBlocked());
	}
	
	public bool isBlocked()
	{
		return refCnt_ > 0;
	}
	
	// As text, as the debug overlay shows it.
	public string getRefCnt()
	{
		return refCnt_.ToString();
	}
	
	public void resetPos()
	{
		transform.position = defaultPos_;
	}
}
