using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of the debug menu's pages. A page has rows: a centre button showing its label, with a left and
/// a right step button when drawn by drawItem. DebugMenu draws the focused page from OnGUI, its child
/// pages listed below its rows, and runs its execute each frame, which reads the buttons pressed in the
/// frame before.
/// </summary>
public abstract class DebugMenuBase : MonoBehaviour
{
	public enum eItemType
	{
		Normal,
		TextField,
		FLASH,
	}

	public const float ItemHeight = 20.0f;
	public const float StepWidth = 40.0f;

	class Item
	{
		public bool isPressLeft_;
		public bool isPressRight_;
		public bool isPressCenter_;
		public GUISkin skin_;
		public string text_ = string.Empty;
		public bool isEdited_;
	}

	private Item[] items_ = new Item[0];
	private string title_ = string.Empty;
	private bool isStarted_ = false;
	private float width_;
	private Vector2 scrollPos_ = Vector2.zero;
	private List<DebugMenuBase> menus_ = new List<DebugMenuBase>();

	protected IEnumerator onStart(int itemNum, string title)
	{
		items_ = new Item[itemNum];
		for (int i = 0; i < itemNum; i++) {
			items_[i] = new Item();
		}
		title_ = title;
		isStarted_ = true;
		yield break;
	}

	public bool isStarted()
	{
		return isStarted_;
	}

	public string getTitle()
	{
		return title_;
	}

	// Per-frame input of the page while it has the focus.
	public abstract void execute();

	// Draws the rows; called from OnGUI while the page has the focus.
	public abstract void draw();

	// bReturn is false when the page is entered and true when the menu goes back.
	public virtual void OnFocusMenu(bool bReturn)
	{
	}

	public virtual void OnLostFocusMenu(bool bReturn)
	{
	}

	/// <summary>
	/// Draws the rows and then one button per child page in the area, scrolled by the page's scroll
	/// position; returns the child page whose button was pressed, or null.
	/// </summary>
	public DebugMenuBase drawMenu(Rect area)
	{
		width_ = area.width;
		scrollPos_ = GUI.BeginScrollView(area, scrollPos_, new Rect(0, 0, width_, (items_.Length + menus_.Count) * ItemHeight));
		draw();
		DebugMenuBase pressed = null;
		for (int i = 0; i < menus_.Count; i++) {
			if (GUI.Button(getItemRect(items_.Length + i, 0, width_), menus_[i].getTitle())) {
				pressed = menus_[i];
			}
		}
		GUI.EndScrollView();
		return pressed;
	}

	// Presses are read by one execute only.
	public void clearPress()
	{
		foreach (Item item in items_) {
			item.isPressLeft_ = item.isPressRight_ = item.isPressCenter_ = false;
		}
	}

	protected void drawItem(int item, string label)
	{
		items_[item].isPressLeft_ = GUI.Button(getItemRect(item, 0, StepWidth), "<");
		drawCenter(item, label, getItemRect(item, StepWidth, width_ - StepWidth * 2), eItemType.Normal);
		items_[item].isPressRight_ = GUI.Button(getItemRect(item, width_ - StepWidth, StepWidth), ">");
	}

	protected void drawItemCenterOnly(int item, string label)
	{
		drawItemCenterOnly(item, label, eItemType.Normal);
	}

	// A TextField row shows and edits the row's text instead of the label (varyString).
	protected void drawItemCenterOnly(int item, string label, eItemType type)
	{
		Rect rect = getItemRect(item, 0, width_);
		if (type == eItemType.TextField) {
			string text = GUI.TextField(rect, items_[item].text_);
			if (text != items_[item].text_) {
				items_[item].text_ = text;
				items_[item].isEdited_ = true;
			}
			return;
		}
		drawCenter(item, label, rect, type);
	}

	// A FLASH row shows its skin every other half second.
	void drawCenter(int item, string label, Rect rect, eItemType type)
	{
		GUISkin skin = GUI.skin;
		if (items_[item].skin_ != null && (type != eItemType.FLASH || (int)(Time.time * 2.0f) % 2 == 0)) {
			GUI.skin = items_[item].skin_;
		}
		items_[item].isPressCenter_ = GUI.Button(rect, label);
		GUI.skin = skin;
	}

	Rect getItemRect(int item, float x, float width)
	{
		return new Rect(x, item * ItemHeight, width, ItemHeight);
	}

	/// <summary>
	/// Steps the value down or up by step on a press of the row's left or right button, kept in
	/// [min, max]; true on any such press, even when the value is clamped. An empty range changes nothing.
	/// </summary>
	protected bool varyInt(int item, ref int value, int step, int min, int max)
	{
		float changed = value;
		if (!varyFloat(item, ref changed, step, min, max)) {
			return false;
		}
		value = (int)changed;
		return true;
	}

	protected bool varyFloat(int item, ref float value, float step, float min, float max)
	{
		if (max < min || !(items_[item].isPressLeft_ || items_[item].isPressRight_)) {
			return false;
		}
		value += items_[item].isPressLeft_ ? -step : step;
		value = value < min ? min : (value > max ? max : value);
		return true;
	}

	// Either step button flips the value.
	protected bool varyBool(int item, ref bool value)
	{
		if (!(items_[item].isPressLeft_ || items_[item].isPressRight_)) {
			return false;
		}
		value = !value;
		return true;
	}

	// Text typed into the row's TextField goes to value; otherwise the field shows value.
	protected void varyString(int item, ref string value)
	{
		if (items_[item].isEdited_) {
			value = items_[item].text_;
			items_[item].isEdited_ = false;
		}
		items_[item].text_ = value;
	}

	protected bool isPressCenterButton(int item)
	{
		return items_[item].isPressCenter_;
	}

	// null draws the row in the default skin.
	protected void setSkin(int item, GUISkin skin)
	{
		items_[item].skin_ = skin;
	}

	public Vector2 getScrollPos()
	{
		return scrollPos_;
	}

	public void setScrollPos(Vector2 pos)
	{
		scrollPos_ = pos;
	}

	public List<DebugMenuBase> getMenus()
	{
		return menus_;
	}
}
