using UnityEngine;
using System.Collections;

/// <summary>
/// Converts between a mystery's ID and its file number, the number its case file is shown under.
/// </summary>
public class MysteryIDConverter : MonoBehaviour
{
	// The mystery IDs in file-number order: file number n is the mystery MysteryIDs[n].
	public int[] MysteryIDs;

	// Singleton instance for this class
	private static MysteryIDConverter instance_ = null;
	// Accessor for the _instance member.
	public static MysteryIDConverter Instance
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

	// -1 when the mystery has no file.
	public int getFileID(int mysteryID)
	{
		return System.Array.IndexOf(MysteryIDs, mysteryID);
	}

	// -1 when no mystery has the file number.
	public int getMysteryID(int fileID)
	{
		if (fileID < 0 || fileID >= MysteryIDs.Length) {
			return -1;
		}
		return MysteryIDs[fileID];
	}
}
