using UnityEngine;
using System.Collections;

/// <summary>
/// The time limit of a stage of the main scene, in seconds.
/// </summary>
public class Timer : MonoBehaviour
{
	public float Limit = 60.0f;

	public float getLimit()
	{
		return Limit;
	}

	public void DebugSetLimit(float limit)
	{
		Limit = limit;
	}
}
