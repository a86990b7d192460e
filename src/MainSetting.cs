using UnityEngine;
using System.Collections;

/// <summary>
/// Settings of the main scene: the objects its other parts look up.
/// </summary>
public class MainSetting : MonoBehaviour
{
	public EventTitleButton TitleIcon;
	public CardSetting[] Cards;
	public Timer StageTimer;
	
	private static MainSetting instance_ = null;
	
	// Use this for initialization
	void Awake()
	{
		instance_ = this;
	}
	
	/// <summary>
	/// The title icon, or null outside the main scene.
	/// </summary>
	public static EventTitleButton getTitleIcon()
	{
		if(instance_ == null){
			return null;
		}
		return instance_.TitleIcon;
	}
	
	/// <summary>
	/// The cards of the main scene, or null outside it.
	/// </summary>
	public static CardSetting[] getCards()
	{
		if(instance_ == null){
			return null;
		}
		return instance_.Cards;
	}
	
	/// <summary>
	/// The stage's timer, or null outside the main scene.
	/// </summary>
	public static Timer getTimer()
	{
		if(instance_ == null){
			return null;
		}
		return instance_.StageTimer;
	}
}
