/*!
 * @file   LanguageParam.cs
 * @brief  言語パラメータクラスヘッダ
 *
 * @date   2011/09/16
 */
using UnityEngine;
using System.Collections.Generic;

/*------------------------------------------------------------------------*/
/*!
 * @brief 言語パラメータクラス
 */
public class LanguageParam 
{
	// 言語名
	public static string LANG_JPN = "JPN";
	/// <summary>
	/// These names become the language suffix of scene names and fill PackageParam's per-package
	/// language lists.
	/// </summary>
	public static string LANG_GBR = "GBR";
	public static string LANG_FRN = "FRN";
	public static string LANG_ESP = "ESP";
	public static string LANG_GER = "GER";
	public static string LANG_ITA = "ITA";

	// 言語名
	private static Dictionary<eLanguage,string> langDic_;

	/*----------------------------------------------------*/
	/*! 端末の言語設定から現在の言語を取得
	 * @param		なし
	 * @return		eLanguage 言語
	 */
	public static eLanguage getCurrentLanguage()
	{
		// French, Spanish, English, German and Italian devices all map to GBR, and Japanese maps
		// to JPN. Any other language stays Invalid.
		eLanguage lang = eLanguage.Invalid;
		switch(Application.systemLanguage)
		{
		case SystemLanguage.French:
		case SystemLanguage.Spanish:
		case SystemLanguage.English:
		case SystemLanguage.German:
		case SystemLanguage.Italian:
			lang = eLanguage.GBR;
			break;
		case SystemLanguage.Japanese:
			lang = eLanguage.JPN;
			break;
		case SystemLanguage.Unknown:
			Debug.LogWarning("Hardware Unknown Language !!!");
			break;
		default:
			lang = eLanguage.Invalid;
			break;
		}
		
		// パッケージ別チェック
		if(PackageParam.getPackageType(lang) != PackageParam.getCurrentPackage()){
			lang = PackageParam.getDefaultLanguage();
		}

		return lang;
	}
	
	/*----------------------------------------------------*/
	/*! 現在の言語名を取得
	 * @param		なし
	 * @return		string 言語名
	 */
	public static string getCurrentLanguageName()
	{
		return getLanguageName(getCurrentLanguage());
	}

	/*----------------------------------------------------*/
	/*! 指定言語の言語名を取得
	 * @param		lang 言語
	 * @return		string 言語名, 無ければ空string
	 */
	public static string getLanguageName(eLanguage lang)
	{
		// A language with no entry, such as Invalid, logs a warning and gives an empty name.
		if(!langDic_.ContainsKey(lang)){
			Debug.LogWarning("Not ContainKey : " + lang);
			return string.Empty;
		}
		return langDic_[lang];
	}

	/// <summary>
	/// The static constructor fills the table before any static method of this class can run.
	/// </summary>
	static LanguageParam(){
	
		// static初期化<----やめい
        langDic_ = new Dictionary<eLanguage, string>() {
            { eLanguage.JPN,  LANG_JPN},
            { eLanguage.GBR,  LANG_GBR},
            { eLanguage.FRN,   LANG_FRN},
			{ eLanguage.ESP,   LANG_ESP},
			{ eLanguage.GER,   LANG_GER},
			{ eLanguage.ITA,   LANG_ITA},
        };
	}
}
