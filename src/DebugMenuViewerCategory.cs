/*
 * Debug menu page listing the events of one category of the event viewer, one center-only item per
 * event. DebugMenuViewerMystery creates it with AddComponent and then supplies its name, directory
 * and events; Start waits until all three are set before calling onStart with the event count.
 * Pressing an item stores the event ID and scroll position in DebugEventViewer's static fields,
 * resets the main state and plays the event. After the menus are rebuilt, draw uses the stored ID
 * to flash the last played event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugMenuViewerCategory : DebugMenuBase
{
	private GUISkin skin_ = null;
	private List<DebugEventViewer.EventInfo> events_ = null;
	private DebugEventViewer.DirectoryCategory directory_ = null;
	private string name_ = string.Empty;

	// Use this for initialization
	private IEnumerator Start()
	{
		// The three waits let the setters be called in any order after AddComponent, without
		// onStart running before the item count is known.
		while (name_.Length <= 0)
		{
			yield return 0;
		}
		while (directory_ == null)
		{
			yield return 0;
		}
		while (events_ == null)
		{
			yield return 0;
		}
		
		yield return StartCoroutine(onStart(events_.Count, name_));

		DebugEventViewer.DirectoryRoot root = DebugEventViewer.getRootDirectory();
		if (root == null)
		{
			Debug.LogWarning("RootDirectory NULL");
			yield break;
		}

	}
	
	public override void OnFocusMenu(bool bReturn)
	{
		// Records this category's ID when bReturn is false; DebugMenuViewerRoot's Start later
		// reads it to refocus this category.
		if ( ! bReturn)
		{
			DebugEventViewer.CurrentCategoryID = directory_.CategoryID;
		}
	}
	
	public override void OnLostFocusMenu(bool bReturn)
	{
		if (bReturn)
		{
			// Reset to -1 when bReturn is true, which DebugMenuViewerRoot's Start treats as no
			// category selected.
			DebugEventViewer.CurrentCategoryID = -1;
		}
	}
	
	public override void execute()
	{
		for (int i = 0; i < events_.Count; ++i)
		{
			DebugEventViewer.EventInfo info = events_[i];
			if (isPressCenterButton(i))
			{
				// Stored so draw can flash this event once the menus are rebuilt.
				DebugEventViewer.CurrentEventID = getEventID(info, i);
				DebugEventViewer.CurrentScrollPos = getScrollPos();
				Debug.Log("PlayEvent : " + info.Name);
				MainStateMng.resetState();
				// The lookup key is name, category and mystery ID parted by ':'. The loop stops
				// after one event.
				playEvent(info.Name + ":" + info.Category + ":" + info.MysteryID);
				break;
			}
		}
	}
	
	public	void	setSelectedSkin(GUISkin skin)
	{
		skin_ = skin;
	}
	
	public override void draw()
	{
		for (int i = 0; i < events_.Count; ++i)
		{
			DebugEventViewer.EventInfo info = events_[i];
			// The selected entry gets skin_ and FLASH; every other entry has its skin reset to
			// null.
			if (DebugEventViewer.CurrentEventID == getEventID(info, i))
			{
				setSkin(i, skin_);
				drawItemCenterOnly(i, info.Name, DebugMenuBase.eItemType.FLASH);
			}
			else
			{
				setSkin(i, null);
				drawItemCenterOnly(i, info.Name);
			}
		}
	}
	
	private int getEventID(DebugEventViewer.EventInfo info, int index)
	{
		// Packs mystery file, category and list index into one number, e.g. file ID 2, category 3,
		// index 4 gives (2 + 1) * 100000 + 3 * 500 + 4 = 301504.
		int mid = MysteryIDConverter.Instance.getFileID(info.MysteryID) + 1;
		return mid * 100000 + info.Category * 500 + index;
	}
	
	public	void	setDirectory(DebugEventViewer.DirectoryCategory directory)
	{
		directory_ = directory;
	}

	public	void	setName(string name)
	{
		name_ = name;
	}
	
	public void setEvents(List<DebugEventViewer.EventInfo> events)
	{
		events_ = events;
	}
	
	public int getCategoryID()
	{
		return directory_.CategoryID;
	}

	private void playEvent(string eventName)
	{
		DebugEventViewer.EventInfo info = DebugEventViewer.getEventInfo(eventName);
		DebugEventViewer.IsPlayEventViewer = true;
		// The debug menu is destroyed before the event's scene change starts.
		DebugMenuFactory.Instance.destroyDebugMenu();
		
		DebugEventViewer.setCurrentItem(info);
		
		if (DebugEventViewer.isMainScene(info.Scene))
		{
			// The coroutine runs on EventPlayer.Instance, because this menu object has just been
			// destroyed.
			EventPlayer.Instance.StartCoroutine(DebugEventViewer.changeScene(eSceneSetter.MainTop));
		}
		else
		{
			eSceneSetter s = DebugEventViewer.getScene(info.Scene);
			EventPlayer.Instance.StartCoroutine(DebugEventViewer.changeScene(s));
		}
	}
}
