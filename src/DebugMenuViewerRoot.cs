/*
 * Top page of the event viewer debug menu that builds one DebugMenuViewerMystery child per mystery
 * in the root directory. createDirectory and destroyDirectory are triggered by the focus hooks and
 * guarded by bCreate_. When CurrentMysteryID is not -1, Start rebuilds the tree to restore the
 * viewer's position. It focuses the matching mystery page, or, if a category was also recorded,
 * builds that mystery's categories and focuses the matching category with Skin applied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugMenuViewerRoot : DebugMenuBase
{
	public	GUISkin		Skin = null;
	private bool bCreate_ = false;

	// Use this for initialization
	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart(0, "EventViewer"));

		if (DebugEventViewer.CurrentMysteryID != -1)
		{
			createDirectory();
			DebugMenuViewerMystery currentMystery = null;
			DebugMenuViewerMystery[] mysterys = GetComponentsInChildren<DebugMenuViewerMystery>(true);
			foreach (DebugMenuViewerMystery mystery in mysterys)
			{
				// Each child must finish its own Start before it is compared or focused; the loop
				// yields one frame at a time.
				while ( ! mystery.isStarted())
				{
					yield return 0;
				}
				if (mystery.getMysteryID() == DebugEventViewer.CurrentMysteryID)
				{
					currentMystery = mystery;
				}
			}

			if (DebugEventViewer.CurrentCategoryID == -1)
			{
				// Without a recorded category, focus returns to the mystery page.
				DebugMenu.Instance.FocusMenu(currentMystery);
				yield break;
			}

			// The category pages do not exist until this call, since the mystery page was never
			// focused in this pass.
			currentMystery.createDirectory();
			DebugMenuViewerCategory currentCategory = null;
			DebugMenuViewerCategory[] categorys = currentMystery.GetComponentsInChildren<DebugMenuViewerCategory>(true);
			foreach (DebugMenuViewerCategory category in categorys)
			{
				while (! category.isStarted())
				{
					yield return 0;
				}
				if (category.getCategoryID() == DebugEventViewer.CurrentCategoryID)
				{
					currentCategory = category;
					category.setSelectedSkin(Skin);
				}
			}
			
			DebugMenu.Instance.FocusMenu(currentCategory);
		}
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
			for (int i = 0; i < root.Mysterys.Count; ++i)
			{
				GameObject mysteryObj = new GameObject("DebugMenuViewerMystery : " + i);
				mysteryObj.transform.parent = gameObject.transform;

				DebugMenuViewerMystery menu = mysteryObj.AddComponent<DebugMenuViewerMystery>();
				menu.setName(root.Mysterys[i].Name);
				menu.setDirectory(root.Mysterys[i]);
				getMenus().Add(menu);
				// Set inside the loop, so with no mysteries the flag stays false and a later call
				// tries again.
				bCreate_ = true;	
			}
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
			// Passing true includes inactive children; each one is removed from the menu list
			// before its object is destroyed.
			DebugMenuViewerMystery[] menus = GetComponentsInChildren<DebugMenuViewerMystery>(true);
			foreach (DebugMenuViewerMystery menu in menus)
			{
				getMenus().Remove(menu);
				Destroy(menu.gameObject);
			}
			bCreate_ = false;	
		}
	}
	
	public override void execute()
	{
	}
	
	public override void draw()
	{
	}
}
