using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent message window with one button that closes it; draw shows a message and waits until the
/// player closes the window.
/// </summary>
public class SystemWindow : MonoBehaviour
{
	SpriteText	text_;
	bool		isOpen_;
	
	// Singleton instance for this class
	private static SystemWindow instance_ = null;
	// Accessor for the _instance member.
	public static SystemWindow Instance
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
			text_ = transform.FindChild("text").GetComponent<SpriteText>();
			transform.FindChild("ok").GetComponent<UIButton>().SetValueChangedDelegate(close);
			gameObject.SetActiveRecursively(false);
		} else {
			Destroy(this.gameObject);
		}
	}
	
	public IEnumerator draw(int msgID)
	{
		TextAsset font = null;
		Material mat = null;
		string message = MessageResource.Instance.getMessage(msgID, ref font, ref mat);
		text_.SetFont(font, mat);
		text_.Text = message;
		
		isOpen_ = true;
		gameObject.SetActiveRecursively(true);
		while(isOpen_){
			yield return null;
		}
		gameObject.SetActiveRecursively(false);
	}
	
	void close(IUIObject obj)
	{
		isOpen_ = false;
	}
}
