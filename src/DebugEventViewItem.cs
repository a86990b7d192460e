/*
 * @file  DebugEventViewItem.cs
 * @brief Debug用アイテムセレクト
 */
using UnityEngine;

/// <summary>
/// Holds a DebugEventViewer.DirectoryRoot that is created with the component, not left null.
/// </summary>
public class DebugEventViewItem : MonoBehaviour {
        public DebugEventViewer.DirectoryRoot RootDirectoryInfo = new DebugEventViewer.DirectoryRoot();
}
