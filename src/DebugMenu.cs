using UnityEngine;
using System.Collections;

/// <summary>
/// The debug menu: one page has the focus, starting with DebugMenuTop. It is drawn from OnGUI in the
/// left half of the screen under a title row, with a Back button when another page lists it, and is
/// executed each frame. A child page's button enters it; Back returns to the page that lists it.
/// </summary>
public class DebugMenu : MonoBehaviour
{
	private DebugMenuBase focus_;
	private DebugMenuBase enter_;
	private bool isBack_;

	// Singleton instance for this class
	private static DebugMenu instance_ = null;
	// Accessor for the _instance member.
	public static DebugMenu Instance
	{
		get { return instance_; }
	}

	// Use this for initialization
	void Awake()
	{
		instance_ = this;
		focus_ = GetComponentInChildren<DebugMenuTop>();
	}

	void Update()
	{
		if (focus_.isStarted()) {
			focus_.execute();
			focus_.clearPress();
		}
		if (isBack_) {
			changeFocus(getParent(focus_), true);
		} else if (enter_ != null) {
			changeFocus(enter_, false);
		}
		isBack_ = false;
		enter_ = null;
	}

	void OnGUI()
	{
		float width = Screen.width / 2;
		if (getParent(focus_) != null) {
			isBack_ = GUI.Button(new Rect(0, 0, DebugMenuBase.StepWidth, DebugMenuBase.ItemHeight), "Back");
		}
		GUI.Label(new Rect(DebugMenuBase.StepWidth, 0, width - DebugMenuBase.StepWidth, DebugMenuBase.ItemHeight), focus_.getTitle());
		if (focus_.isStarted()) {
			enter_ = focus_.drawMenu(new Rect(0, DebugMenuBase.ItemHeight, width, Screen.height - DebugMenuBase.ItemHeight));
		}
	}

	/// <summary>
	/// Moves the focus straight to the page, as entering it would.
	/// </summary>
	public void FocusMenu(DebugMenuBase page)
	{
		changeFocus(page, false);
	}

	void changeFocus(DebugMenuBase page, bool bReturn)
	{
		focus_.OnLostFocusMenu(bReturn);
		focus_ = page;
		page.OnFocusMenu(bReturn);
	}

	// The page that lists the page among its children; null for the top.
	DebugMenuBase getParent(DebugMenuBase page)
	{
		foreach (DebugMenuBase menu in GetComponentsInChildren<DebugMenuBase>(true)) {
			if (menu.getMenus().Contains(page)) {
				return menu;
			}
		}
		return null;
	}
}
