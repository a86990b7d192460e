using UnityEngine;
using System.Collections;

/// <summary>
/// Settings of a spot scene: its cameras, ready once the scene has started.
/// </summary>
public class SpotConfig : MonoBehaviour
{
	public Camera OrthoCamera;
	public Camera MainCamera;
	
	bool isFinishSetup_;
	
	private static SpotConfig instance_ = null;
	
	// Use this for initialization
	void Awake()
	{
		instance_ = this;
	}
	
	void Start()
	{
		isFinishSetup_ = true;
	}
	
	public static bool isFinishSetup()
	{
		return instance_ != null && instance_.isFinishSetup_;
	}
	
	public static Camera getOrthoCamera()
	{
		return instance_.OrthoCamera;
	}
	
	public static Camera getMainCamera()
	{
		return instance_.MainCamera;
	}
}
