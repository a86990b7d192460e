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
	
	// An event chosen in the debug event viewer plays once the main scene is up: its mystery's save
	// data is set up from its save-data scene as the viewer asks, then the event is played.
	IEnumerator Start()
	{
		if(!DebugEventViewer.IsPlayEventViewer){
			yield break;
		}
		DebugEventViewer.setup();
		SaveDataMediator mediator = SaveDataMediator.Instance;
		yield return Application.LoadLevelAdditiveAsync(Scene.getMainSceneName(mediator.getCurrentSelectMysteryID(), eMainScenes.SaveData));
		SaveMysteryDataSetter setter = FindObjectOfType(typeof(SaveMysteryDataSetter)) as SaveMysteryDataSetter;
		while(!setter.isSetup()){
			yield return null;
		}
		yield return EventPlayer.Instance.StartCoroutine(DebugEventViewer.saveSetup());
		yield return EventPlayer.Instance.StartCoroutine(DebugEventViewer.play());
		DebugEventViewer.IsPlayEventViewer = false;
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
