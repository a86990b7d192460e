using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the main objects that set themselves up over several frames: onStart runs once the object
/// is awake, and isFinishSetup tells when it has let go. Taps reach play, as on any event item.
/// </summary>
public class MainObjBase : EventItemBase
{
	bool isFinishSetup_ = true;
	
	IEnumerator Start()
	{
		yield return StartCoroutine(onStart());
	}
	
	public virtual IEnumerator onStart()
	{
		yield break;
	}
	
	/// <summary>
	/// Applies the object's state to its parts again.
	/// </summary>
	public virtual void headSetup()
	{
	}
	
	protected void pleaseWait()
	{
		isFinishSetup_ = false;
	}
	
	protected void letgo()
	{
		isFinishSetup_ = true;
	}
	
	public bool isFinishSetup()
	{
		return isFinishSetup_;
	}
}
