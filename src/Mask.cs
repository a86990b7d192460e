using UnityEngine;
using System.Collections;

/// <summary>
/// The dark mask laid over the screen behind a button group; fades on or off.
/// </summary>
public class Mask : MonoBehaviour
{
	float	alpha_;
	bool	isFading_;
	
	// Singleton instance for this class
	private static Mask instance_ = null;
	// Accessor for the _instance member.
	public static Mask Instance
	{
		get { return instance_; }
	}
	
	// Use this for initialization
	void Awake()
	{
		if (instance_ == null) {
			instance_ = this;
		} else {
			Destroy(this.gameObject);
		}
	}
	
	public IEnumerator startFade(bool on, float time)
	{
		isFading_ = true;
		yield return StartCoroutine(Fade.moveValue(alpha_, on ? 1.0f : 0.0f, time, alpha => alpha_ = alpha));
		isFading_ = false;
	}
	
	public bool isFading()
	{
		return isFading_;
	}
}
