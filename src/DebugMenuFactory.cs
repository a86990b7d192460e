using UnityEngine;
using System.Collections;

/// <summary>
/// Exists only in debug builds; its presence is what makes a build a debug build (Debug.isDebugBuild).
/// Each frame it asks the DebugMenuTrriger on its object for the open/close gesture, which opens the
/// debug menu when closed and closes it when open.
/// </summary>
public class DebugMenuFactory : MonoBehaviour
{
	// The pages of the menu prefab, in the order DebugMenuTop lists them.
	static readonly System.Type[] pages_ = {
		typeof(DebugMenuSystemData),
		typeof(DebugMenuSlotData),
		typeof(DebugMenuMysteryData),
		typeof(DebugMenuEnvMysteryData),
		typeof(DebugMenuAllEnvData),
		typeof(DebugMenuFlagData),
		typeof(DebugMenuGlobalFlagData),
		typeof(DebugMenuMarkerFlagData),
		typeof(DebugMenuMissFlagData),
		typeof(DebugMenuQuestion),
		typeof(DebugMenuAllQuestion),
		typeof(DebugMenuCardData),
		typeof(DebugMenuAllCard),
		typeof(DebugMenuMainCard),
		typeof(DebugMenuTimer),
		typeof(DebugMenuTalk),
		typeof(DebugMenuGame),
		typeof(DebugMenuOption),
		typeof(DebugMenuReleaseVersion),
		typeof(DebugMenuPayment),
		typeof(DebugMenuViewerRoot),
		typeof(DebugMenuEventPlayer),
		typeof(DebugMenuBlockAllIcon),
		typeof(DebugMenuFPS),
		typeof(DebugMenuShowEvaluationParam),
		typeof(DebugMenuSample),
	};

	private GameObject menu_;

	// Singleton instance for this class
	private static DebugMenuFactory instance_ = null;
	// Accessor for the _instance member.
	public static DebugMenuFactory Instance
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

	// DebugMenuTrriger.OnCommandTrigger is private: Unity reaches it by message.
	void Update()
	{
		SendMessage("OnCommandTrigger");
	}

	public void SetTrigger(bool isTrigger)
	{
		if (!isTrigger) {
			return;
		}
		if (menu_ == null) {
			createDebugMenu();
		} else {
			destroyDebugMenu();
		}
	}

	/// <summary>
	/// Builds the menu as its prefab holds it: DebugMenuTop with every page as its child, under the
	/// DebugMenu object, which is kept under this one across scene loads.
	/// </summary>
	void createDebugMenu()
	{
		menu_ = new GameObject("DebugMenu");
		menu_.transform.parent = transform;
		GameObject top = new GameObject("DebugMenuTop");
		top.transform.parent = menu_.transform;
		DebugMenuTop topMenu = top.AddComponent<DebugMenuTop>();
		foreach (System.Type page in pages_) {
			GameObject obj = new GameObject(page.Name);
			obj.transform.parent = top.transform;
			topMenu.getMenus().Add((DebugMenuBase)obj.AddComponent(page));
		}
		menu_.AddComponent<DebugMenu>();
	}

	public void destroyDebugMenu()
	{
		Destroy(menu_);
		menu_ = null;
	}
}
