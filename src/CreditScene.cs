using UnityEngine;
using System.Collections;

/// <summary>
/// Start of the credits scene: the credits music plays and the screen fades in.
/// </summary>
public class CreditScene : MonoBehaviour
{
	public eBGM BGM;
	
	bool isFinishStart_;
	
	IEnumerator Start()
	{
		CommonSndPlayer.Instance.playBGMDefault(BGM);
		yield return EventPlayer.Instance.StartCoroutine(Fade.startFadeIn(FadeParam.Default_FadeDurationTime));
		isFinishStart_ = true;
	}
	
	public bool isFinishStart()
	{
		return isFinishStart_;
	}
}
