/*!
 * @file   Scene.cs
 * @brief  シーンファイル
 *
 * @date   2011/08/08
 */

using UnityEngine;

using System.Collections.Generic;

/*------------------------------------------------------------------------*/
/*!
 * @brief シーンクラス
 */
public class Scene {

	// asset resource
	private const string StaticResrouces = "static_resources";
	/// <summary>
	/// Each prefix gets "_" plus a language name. For example, with JPN:
	/// "main_top_common_resources_JPN".
	/// </summary>
	private const string MainTopCommonResourcesStr = "main_top_common_resources";
	private const string MainTopCommonSubResourcesStr = "main_top_common_sub_resources";

    /// <summary>
    /// Per-mystery scene base names. They are used with an "m" + three-digit number prefix and a
    /// language suffix.
    /// </summary>
    static Dictionary<eMainScenes, string> mainSceneNameDic_;
	/// <summary>
	/// Holds only six scenes. Any other eScene gives an empty name through
	/// getSceneNameByLanguage(int, eScene, eLanguage).
	/// </summary>
	static Dictionary<eScene, string> sceneNameDic_;

	/*----------------------------------------------------*/
	/*! sceneSetter型からscene型を取得する関数
	 * @param		scene_setter シーン
	 * @return		eScene シーン, 該当なしならInvalid
	 */
	private static eScene getScene(eSceneSetter scene_setter)
	{
		// A setter with no case logs a warning and yields Invalid, which the caller turns into an
		// empty name.
		eScene scene = eScene.Invalid;
		switch (scene_setter)
		{
		case eSceneSetter.GameInitialize:	scene = eScene.GameInitialize;	break;
		case eSceneSetter.Logo:				scene = eScene.Logo;			break;
		case eSceneSetter.Title:			scene = eScene.Title;			break;
		case eSceneSetter.MysterySelect:	scene = eScene.MysterySelect;	break;
		case eSceneSetter.MainTop:			scene = eScene.MainTop;			break;
		case eSceneSetter.Evaluation:		scene = eScene.MysteryEvaluation;	break;
		case eSceneSetter.EpilogueTop:		scene = eScene.EpilogueTop;			break;
		case eSceneSetter.Shop:				scene = eScene.Shop;			break;
		case eSceneSetter.Credit:			scene = eScene.Credit;			break;
		case eSceneSetter.DataSelect:		scene = eScene.DataSelect;		break;
		default:
			Debug.LogWarning("Not Scene Type " + scene_setter);
			break;
		}
		return scene;
	}
	
	/*----------------------------------------------------*/
	/*! sceneSetter型から指定Languageのシーン名を取得する関数
	 * @param		scene_setter シーン
	 * @param		lang 言語
	 * @return		string シーン名, invalidなら空string
	 */
	public static string getSceneNameByLanguage(eSceneSetter scene_setter, eLanguage lang)
	{
		eScene scene = getScene(scene_setter);

		// GameInitialize is the only case with no language suffix. For example, Title with JPN
		// gives "title_JPN", and Invalid gives an empty string with no suffix.
		string name = string.Empty;
		bool is_multiLang = false;		// 多言語対応か
		switch(scene){
		case eScene.GameInitialize:		name = "game_initialize";			break;
		case eScene.Logo:				name = "logo";			is_multiLang =  true;		break;
		case eScene.Title:				name = "title";			is_multiLang =  true;		break;
		case eScene.MysterySelect:		name = "mystery_select_top";		is_multiLang =  true;	break;
		case eScene.MainTop:			name = "main_top";		is_multiLang =  true;		break;
		case eScene.MysteryEvaluation:	name = "evaluation_top";			is_multiLang = true;	break;
		case eScene.EpilogueTop:		name = "epilogue_top";				is_multiLang = true;	break;
		case eScene.Shop:				name = "shop";			is_multiLang =  true;		break;
		case eScene.Credit:				name = "credit";		is_multiLang =  true;		break;
		case eScene.DataSelect:			name = "data_select";	is_multiLang = true;		break;
		default:
			Debug.LogWarning("Not Scene " + scene);
			break;
		}
		
		// 言語別は語尾に"_JPN" or "_GBR"を付ける
		if(is_multiLang){
			// If the language has no name, getLanguageName returns empty and the result ends in a
			// bare underscore, for example "title_".
			name += "_" + LanguageParam.getLanguageName(lang);
		}
		return name;
	}
	
	/*----------------------------------------------------*/
	/*! sceneSetter型から現在選択しているLanguageのシーン名を取得する関数
	 * @param		scene_setter シーン
	 * @return		string シーン名, invalidなら空string
	 */
	public static string getSceneName(eSceneSetter scene_setter)
	{
		// The current language comes from LanguageParam, so it already reflects the device setting
		// and the package fallback.
		return getSceneNameByLanguage(scene_setter, LanguageParam.getCurrentLanguage());
	}

	public static string getStaticResourcesSceneNameByLanguage(eLanguage lang)
	{
		// For example, GBR gives "static_resources_GBR".
		return StaticResrouces + "_" + LanguageParam.getLanguageName(lang);
	}

	public static string getStaticResourcesSceneName()
	{
		return getStaticResourcesSceneNameByLanguage(LanguageParam.getCurrentLanguage());
	}

	public static string getMainTopCommonResourcesSceneNameByLanguage(eLanguage lang)
	{
		return MainTopCommonResourcesStr + "_" + LanguageParam.getLanguageName(lang);
	}

	public static string getMainTopCommonSubResourcesSceneNameByLanguage(eLanguage lang)
	{
		return MainTopCommonSubResourcesStr + "_" + LanguageParam.getLanguageName(lang);
	}

	/// <summary>
	/// Same names as the ByLanguage versions, using the current language.
	/// </summary>
	public static string getMainTopCommonResourcesSceneName()
	{
		return getMainTopCommonResourcesSceneNameByLanguage(LanguageParam.getCurrentLanguage());
	}

	public static string getMainTopCommonSubResourcesSceneName()
	{
		return getMainTopCommonSubResourcesSceneNameByLanguage(LanguageParam.getCurrentLanguage());
	}

    /*----------------------------------------------------*/
    /*! mainscene型から指定Languageのシーン名を取得する関数
     * @param		main_scene シーン
     * @return		string シーン名, invalidなら空string
     */
    public static string getMainSceneNameByLanguage(int id, eMainScenes main_scene, eLanguage lang) 
    {
        // A main scene with no entry logs a warning and gives an empty string, without the prefix.
        if (!mainSceneNameDic_.ContainsKey(main_scene))
        {
            Debug.LogWarning("None MainScene : " + main_scene);
            return string.Empty;
        }
        string name = mainSceneNameDic_[main_scene];
		
		// The zero-based id is shown one-based and zero-padded to three digits. For example, id 0,
		// Battle and JPN give "m001_battle_JPN".
		return "m" + (id + 1).ToString("D3") + "_" + name + "_" + LanguageParam.getLanguageName(lang);
    }

    /*----------------------------------------------------*/
    /*! mainscene型から現在選択しているLanguageのシーン名を取得する関数
     * @param		main_scene シーン
     * @return		string シーン名, invalidなら空string
     */
    public static string getMainSceneName(int id, eMainScenes main_scene) 
    {
        return getMainSceneNameByLanguage(id, main_scene, LanguageParam.getCurrentLanguage());
    }

    /*----------------------------------------------------*/
    /*! mainScenespot型から指定Languageのシーン名を取得する関数
     * @param		sub_id スポットのサブ番号
     * @return		sub_idが1以上ならmain_scene_spot%,それ以外なら通常のスポットシーン名
     */
    public static string getMainSpotTopSceneNameByLanguage(int id, int sub_id, eLanguage lang)
    {
        // A positive sub_id is appended to the spot name. For example, id 2, sub_id 3 and GBR give
        // "m003_spot3_GBR", while zero or a negative sub_id gives "m003_spot_GBR".
        if (sub_id > 0)
        {
            // Spot is always in the table, so the indexer is used without a key check.
            string name = mainSceneNameDic_[ eMainScenes.Spot ];
            return "m" + (id + 1).ToString("D3") + "_" + name + sub_id.ToString() + "_" + LanguageParam.getLanguageName(lang);
        }
        return getMainSceneNameByLanguage(id, eMainScenes.Spot, lang);
    }

    /*----------------------------------------------------*/
    /*! mainScenespot型から現在選択しているLanguageのシーン名を取得する関数
     * @param		sub_id スポットのサブ番号
     * @return		sub_idが1以上ならmain_scene_spot%,それ以外なら通常のスポットシーン名
     */
    public static string getMainSpotTopSceneName(int id, int sub_id)
    {
        return getMainSpotTopSceneNameByLanguage(id, sub_id, LanguageParam.getCurrentLanguage());
    }

	/*----------------------------------------------------*/
	/*! scene型から指定Languageのシーン名を取得する関数
	 * @param		scene シーン
	 * @return		string シーン名, invalidなら空string
	 */
    public static string getSceneNameByLanguage(int id, eScene scene, eLanguage lang)
	{
        // For example, id 0, MysteryEvaluation and JPN give "m001_evaluation_JPN". Title has no
        // entry and returns an empty string.
        if ( !sceneNameDic_.ContainsKey( scene ) ) {
            Debug.LogWarning( "None Scene : " + scene );
            return string.Empty;
        }
        string name = sceneNameDic_[ scene ];

        return "m" + (id + 1).ToString("D3") + "_" + name + "_" + LanguageParam.getLanguageName(lang);
	}

	/*----------------------------------------------------*/
	/*! scene型から現在選択しているLanguageのシーン名を取得する関数
	 * @param		scene シーン
	 * @return		string シーン名, invalidなら空string
	 */
    public static string getSceneName(int id, eScene scene)
	{
        return getSceneNameByLanguage(id, scene, LanguageParam.getCurrentLanguage());
	}

	/// <summary>
	/// Only seven scenes have a state. Setting, SaveData and Prolougue2Spot have scene names but
	/// map to Invalid with an error log.
	/// </summary>
	public static eMainState getMainState(eMainScenes scene)
	{
		eMainState state = eMainState.Invalid;
		switch(scene){
		case eMainScenes.Prolougue:			state = eMainState.Prolougue;			break;
		case eMainScenes.Question:			state = eMainState.Question;			break;
		case eMainScenes.Outline:			state = eMainState.Outline;				break;
		case eMainScenes.Info:				state = eMainState.Info;				break;
		case eMainScenes.Spot:				state = eMainState.Spot;				break;
		case eMainScenes.Battle:			state = eMainState.Battle;				break;
        case eMainScenes.Prolougue2:        state = eMainState.Prolougue2;          break;
		default:
			Debug.LogError("Invalid Value !!" + scene);
			break;
		}
		return state;
	}

	/// <summary>
	/// The inverse of getMainState: any state without a case logs an error and returns
	/// eMainScenes.Invalid.
	/// </summary>
	public static eMainScenes getMainScene(eMainState state)
	{
		eMainScenes scene = eMainScenes.Invalid;
		switch(state){
		case eMainState.Prolougue:			scene = eMainScenes.Prolougue;			break;
		case eMainState.Question:			scene = eMainScenes.Question;			break;
		case eMainState.Outline:			scene = eMainScenes.Outline;			break;
		case eMainState.Info:				scene = eMainScenes.Info;				break;
		case eMainState.Spot:				scene = eMainScenes.Spot;				break;
		case eMainState.Battle:				scene = eMainScenes.Battle;				break;
        case eMainState.Prolougue2:         scene = eMainScenes.Prolougue2;         break;
		default:
			Debug.LogError("Invalid Value !!" + state);
			break;
		}
		return scene;
	}
    /// <summary>
    /// Fills both name tables before any static method of Scene runs.
    /// </summary>
    static Scene()
    {
        // メインシーン名リスト初期化
        mainSceneNameDic_ = new Dictionary<eMainScenes, string>() {
			{ eMainScenes.Battle,		"battle"  },
            { eMainScenes.Info,			"info"  },
            { eMainScenes.Outline,		"outline"  },
            { eMainScenes.Prolougue,	"prolougue"  },
            { eMainScenes.Question,		"question"  },
            { eMainScenes.Prolougue2,   "pro2"  },
            { eMainScenes.Prolougue2Spot,   "pro2_spot"  },
			{ eMainScenes.Setting,		"setting"  },
			{ eMainScenes.Spot,			"spot"  },
			{ eMainScenes.SaveData,		"save_data"  }
        };

        // セッションリスト初期化
        sceneNameDic_ = new Dictionary<eScene, string>() {
            { eScene.EpilogueTop,		"epilogue"  },
            { eScene.MysteryEvaluation,	"evaluation"  },
            { eScene.MysterySelect,		"select"  },
			{ eScene.Shop,				"shop"  },
			{ eScene.Credit,			"credit"  },
			{ eScene.DataSelect,		"data_select" },
        };
    }
}
