/*
 * Loads each scene in LoadSceneNames additively, one after another, only when DebugMenuFactory
 * exists; isStarted becomes true after that, or at once without the factory.
 */
using UnityEngine;
using System.Collections;

public class DebugLoadScene : MonoBehaviour {

	/// <summary>
	/// 一緒に起動するシーン名
	/// </summary>
	public string[] LoadSceneNames;

	bool isStarted_;

	private IEnumerator Start () {
		if( DebugMenuFactory.Instance != null )
		{
			foreach( string scene in LoadSceneNames )
			{
				yield return Application.LoadLevelAdditiveAsync( scene );
			}
		}

		isStarted_ = true;
	}

	/// <summary>
	/// 一式立ち上がった？
	/// </summary>
	/// <returns></returns>
	public bool isStarted()
	{
		return isStarted_;
	}
}
