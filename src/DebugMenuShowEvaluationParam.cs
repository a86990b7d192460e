/*
 * Debug menu page that loads an additive scene to show evaluation parameters and then lets the
 * font size of its display be changed. The root object named "DBG_ShowEvaluationParam" and the
 * flag bLoaded together track four states: not loaded, load requested but object not yet found,
 * loaded, and flag cleared while the object still exists. execute moves between these states, and
 * draw labels the Load item as Load or Unload from bLoaded.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuShowEvaluationParam : DebugMenuBase {
	private enum eItem {
		Load,

		FontScale,

		Max,
	}

	public const string DEBUG_SCENE_NAME = "evaluation_param";
	


	private GameObject dbgShowEvaluationParam = null;
	/// <summary>
	/// Set as soon as the load is requested, before the scene's object exists, so execute knows to
	/// keep searching for it.
	/// </summary>
	private bool bLoaded = false;
	
	
	private	SaveDataMediator	saveMedi;
	// Use this for initialization


	private IEnumerator Start () {
		yield return StartCoroutine(onStart((int)eItem.Max, "EvaParams"));
		saveMedi = SaveDataMediator.Instance;
		while (saveMedi == null) {
			yield return null;
			saveMedi = SaveDataMediator.Instance;
		}
		dbgShowEvaluationParam = GameObject.Find("DBG_ShowEvaluationParam");
		// If the object is already present, for example from an earlier load, the page starts in
		// the loaded state.
		if (dbgShowEvaluationParam) {
			bLoaded = true;
		}
	}

	public override void execute () {
		if(dbgShowEvaluationParam == null){
			if(bLoaded == false){
				if(isPressCenterButton((int)eItem.Load)){
					bLoaded = true;
					Application.LoadLevelAdditive(DEBUG_SCENE_NAME);
				}
			}else{
				// LoadLevelAdditive does not finish within the call, so the object is looked up
				// again on every frame until it appears.
				dbgShowEvaluationParam = GameObject.Find("DBG_ShowEvaluationParam");
			}
		}else{
			if(bLoaded == true){
				//とりあえず、終了ボタンのみ
				if(isPressCenterButton((int)eItem.Load)){
					GameObject.Destroy(dbgShowEvaluationParam);
					dbgShowEvaluationParam = null;
					bLoaded = false;
				}

				// Checked again because the press handled just above may have destroyed the object
				// in this same frame.
				if(bLoaded == true){
					float	charaSize = dbgShowEvaluationParam.GetComponent<DebugEvaluationParam>().getSpriteCharaSize();
					if(varyFloat ((int)eItem.FontScale, ref charaSize, 1.0f, 16.0f, 64.0f)){
						dbgShowEvaluationParam.GetComponent<DebugEvaluationParam>().setSpriteCharaSize(charaSize);
					}
				}
			}else{
				// Object present but flag cleared: the object is removed so the state returns to
				// not loaded.
				GameObject.Destroy(dbgShowEvaluationParam);
				dbgShowEvaluationParam = null;
			}
		}
	}

	public override void draw () {
		if (bLoaded == false) {
			drawItemCenterOnly((int)eItem.Load, "Load");
		} else {
			drawItemCenterOnly((int)eItem.Load, "Unload");
			if(dbgShowEvaluationParam){
				// Guarded because the object is still null between the load request and the frame
				// where Find succeeds.
				drawItem((int)eItem.FontScale, "FontScale "+dbgShowEvaluationParam.GetComponent<DebugEvaluationParam>().getSpriteCharaSize());
			}
		}
		
	}

	private void	reloadCardNum(){
	}
	
	
}
