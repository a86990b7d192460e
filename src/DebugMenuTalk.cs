/*
 * Debug page that toggles talk playback flags on the TalkSetting singleton and edits the
 * part-adjustment values and flags on the TalkResources singleton. execute and draw both act only
 * when talk_ is set.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuTalk : DebugMenuBase {

	private enum eItem {
		Loop,
		Cut,
		Auto,
		TalkerPartsPos,
		TalkerPartsPosAddValue,
		TalkerPartsScaleAddValue,
		TalkerPartsPosRepeatButton,
		Max

	};

	private TalkResources		res_;
	private TalkSetting			talk_;



	/// <summary>
	/// Both singletons are cached in Awake, before Start registers the page via onStart.
	/// </summary>
	private void Awake(){
		talk_ = TalkSetting.Instance;
		res_ = TalkResources.Instance;
	}
	
	private IEnumerator	Start () {
		yield return StartCoroutine(onStart((int)eItem.Max, "Talk"));
	}

	public override void execute () {
		if (talk_) {
			if(isPressCenterButton((int)eItem.Loop)){
				talk_.DebugLoop = !talk_.DebugLoop;
			}
			if(isPressCenterButton((int)eItem.Cut)){
				talk_.DebugTalkCut = !talk_.DebugTalkCut;
			}
			if(isPressCenterButton((int)eItem.Auto)){
				talk_.DebugTalkAutoSend = !talk_.DebugTalkAutoSend;
			}
			if(isPressCenterButton((int)eItem.TalkerPartsPos)){
				// Toggle items flip a boolean once per center-button press.
				res_.debugPartsOperate = !res_.debugPartsOperate;
			}
			// The field is passed by ref, so varyFloat writes the new value straight into the
			// resources object and the if body has nothing left to do.
			if(varyFloat((int)eItem.TalkerPartsPosAddValue, ref res_.debugAddMovePartsValue,0.0001f,0.00001f,1f)){
			}
			if(varyFloat((int)eItem.TalkerPartsScaleAddValue, ref res_.debugAddScalePartsValue,0.0001f,0.00001f,1f)){
			}
			if(isPressCenterButton((int)eItem.TalkerPartsPosRepeatButton)){
				res_.debugRepeatButton = !res_.debugRepeatButton;
			}
		}
	}

	public override void	draw () {
		if (talk_) {
			drawItemCenterOnly((int)eItem.Loop, "Loop : " + talk_.DebugLoop);
			drawItemCenterOnly((int)eItem.Cut, "Cut  : " + talk_.DebugTalkCut);
			drawItemCenterOnly((int)eItem.Auto, "Auto : " + talk_.DebugTalkAutoSend);
			drawItemCenterOnly((int)eItem.TalkerPartsPos, "PartsOperate : " + res_.debugPartsOperate);
			drawItem((int)eItem.TalkerPartsPosAddValue, "Add : " + res_.debugAddMovePartsValue);
			drawItem((int)eItem.TalkerPartsScaleAddValue, "AddS : " + res_.debugAddScalePartsValue);
			drawItemCenterOnly((int)eItem.TalkerPartsPosRepeatButton, "RepeatButton : " + res_.debugRepeatButton);

		}
	}
}
