using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the talk that EventCode names: the talk's event object, named by the code, is played to its
/// end.
/// </summary>
public class CallTalkEvent : EventItemBase
{
	public string EventCode;
	
	public void setEventDirect(string code)
	{
		EventCode = code;
	}
	
	public override IEnumerator play(GameObject obj)
	{
		GameObject talk = GameObject.Find(EventCode);
		if(talk == null){
			Debug.LogWarning("Talk Event NULL : " + EventCode);
			yield break;
		}
		yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.startAutoEvent(new GameObject[] { talk }));
	}
}
