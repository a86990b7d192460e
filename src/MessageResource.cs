using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Persistent store of the game's messages by id, read from the message data file, with the font the
/// current scene draws them in.
/// </summary>
public class MessageResource : MonoBehaviour
{
	public string MessageFile = "messages";
	
	// Messages by id; null until the data file is read.
	public Dictionary<int, string> commonMessageResource;
	
	TextAsset	font_;
	Material	material_;
	
	// Singleton instance for this class
	private static MessageResource instance_ = null;
	// Accessor for the _instance member.
	public static MessageResource Instance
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
			load();
		} else {
			Destroy(this.gameObject);
		}
	}
	
	// Each line of the data file is an id, a tab and the text.
	void load()
	{
		TextAsset data = Resources.Load(MessageFile) as TextAsset;
		if(data == null){
			Debug.LogError("Message Data NULL : " + MessageFile);
			return;
		}
		commonMessageResource = new Dictionary<int, string>();
		foreach(string line in data.text.Split('\n')){
			string[] fields = line.TrimEnd('\r').Split(new char[] { '\t' }, 2);
			if(fields.Length == 2){
				commonMessageResource[int.Parse(fields[0])] = fields[1];
			}
		}
	}
	
	/// <summary>
	/// The message of the id, with the font and material to draw it in; an unknown id gives "".
	/// </summary>
	public string getMessage(int msgID, ref TextAsset font, ref Material mat)
	{
		font = font_;
		mat = material_;
		
		string message;
		if(commonMessageResource == null || !commonMessageResource.TryGetValue(msgID, out message)){
			Debug.LogWarning("Message Not Found : " + msgID);
			return string.Empty;
		}
		return message;
	}
	
	public void setFont(TextAsset font, Material mat)
	{
		font_ = font;
		material_ = mat;
	}
}
