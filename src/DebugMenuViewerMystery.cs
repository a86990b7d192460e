/*
 * Debug menu page for one mystery that builds a child DebugMenuViewerCategory for each of its
 * categories. The children are created on focus when bReturn is false and destroyed on lost focus
 * when bReturn is true, and bCreate_ keeps each action from running twice. Start waits for the
 * name and directory set by DebugMenuViewerRoot, then registers with zero items of its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugMenuViewerMystery : DebugMenuBase
{
	private DebugEventViewer.DirectoryMystery directory_ = null;
	private bool bCreate_ = false;
	private List<DebugEventViewer.DirectoryCategory> categorys_ = null;
	private string name_ = string.Empty;

	// Use this for initialization
	private IEnumerator Start()
	{
		while (name_.Length <= 0)
		{
			yield return 0;
		}
		while (directory_ == null)
		{
			yield return 0;
		}
		
		// Registers no items of its own; the category pages are added to getMenus later by
		// createDirectory.
		yield return StartCoroutine(onStart(0, name_));

	}
	
	public override void OnFocusMenu(bool bReturn)
	{
		if ( ! bReturn)
		{
			createDirectory();
		}
	}
	
	public override void OnLostFocusMenu(bool bReturn)
	{
		if (bReturn)
		{
			destroyDirectory();
		}
	}
	public void createDirectory()
	{
		DebugEventViewer.DirectoryRoot root = DebugEventViewer.getRootDirectory();
		if (root == null)
		{
			Debug.LogWarning("RootDirectory NULL");
			return;
		}

		if (bCreate_ == false)
		{
			// Recorded so DebugMenuViewerRoot's Start can find this mystery again after an event
			// was played.
			DebugEventViewer.CurrentMysteryID = directory_.MysteryID;

			for (int i = 0; i < categorys_.Count; ++i)
			{
				GameObject cate = new GameObject("DebugMenuViewerCategory : " + i);
				cate.transform.parent = gameObject.transform;

				DebugMenuViewerCategory menu = cate.AddComponent<DebugMenuViewerCategory>();
				menu.setName(categorys_[i].Name);
				// Each category's ID is overwritten with its list index, which is the value
				// compared with CurrentCategoryID below and in the root.
				categorys_[i].CategoryID = i;
				menu.setDirectory(categorys_[i]);
				menu.setEvents(categorys_[i].Events);
				// Restores the scroll position only for the category that was last used.
				if (i == DebugEventViewer.CurrentCategoryID)
				{
					menu.setScrollPos(DebugEventViewer.CurrentScrollPos);
				}
				getMenus().Add(menu);
			}
			bCreate_ = true;	
		}
	}
	
	public void destroyDirectory()
	{
		DebugEventViewer.DirectoryRoot root = DebugEventViewer.getRootDirectory();
		if (root == null)
		{
			Debug.LogWarning("RootDirectory NULL");
			return;
		}
		
		if (bCreate_ == true)
		{
			DebugEventViewer.CurrentMysteryID = -1;
			// Passing true includes inactive children, so every created category is removed from
			// the menu list and destroyed.
			DebugMenuViewerCategory[] menus = GetComponentsInChildren<DebugMenuViewerCategory>(true);
			foreach (DebugMenuViewerCategory menu in menus)
			{
				getMenus().Remove(menu);
				Destroy(menu.gameObject);
			}
			bCreate_ = false;	
		}
	}

	public int getMysteryID()
	{
		return directory_.MysteryID;
	}
		
	public	void	setDirectory(DebugEventViewer.DirectoryMystery directory)
	{
		directory_ = directory;
		// The category list is cached here, so setDirectory must be called before createDirectory.
		categorys_ = directory_.Categorys;
	}

	public	void	setName(string name)
	{
		name_ = name;
	}
	
	public override void execute()
	{
	}
	
	public override void draw()
	{
	}
}
