using UnityEngine;
using System.Collections;

/// <summary>
/// Stands for an object of the main scene that may be hidden later: the object named CacheObjName
/// is found once when the scene starts and kept, so it is reached while inactive.
/// </summary>
public class MainStartCache : MonoBehaviour
{
	public string CacheObjName;
	
	GameObject cacheObj_;
	
	// Use this for initialization
	void Start()
	{
		getCacheObj();
	}
	
	public GameObject getCacheObj()
	{
		if(cacheObj_ == null){
			cacheObj_ = GameObject.Find(CacheObjName);
		}
		return cacheObj_;
	}
}
