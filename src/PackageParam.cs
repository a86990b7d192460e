/*!
 * @file   PackageParam.cs
 * @brief  パッケージパラメータクラスヘッダ
 *
 * @date   2011/10/17
 */
using UnityEngine;
using System.Collections.Generic;

/*------------------------------------------------------------------------*/
/*!
 * @brief パッケージパラメータクラス
 */
public class PackageParam{

    // パッケージタイプ
    public const ePackage CurrentPackageType = ePackage.Japan;
	/// <summary>
	/// Maps each language to the package that contains it. getPackageType reads it.
	/// </summary>
	private static Dictionary<eLanguage, ePackage> packTypeDic_;
	/// <summary>
	/// Lists the language name strings for each package.
	/// </summary>
	private static Dictionary<ePackage, List<string>> packLanguageList_;
    /// <summary>
    /// Gives the language each package falls back to.
    /// </summary>
    private static Dictionary<ePackage, eLanguage> defaultLanguageList_;
	/// <summary>
	/// Records whether each package uses the shop.
	/// </summary>
	private static Dictionary<ePackage, bool> UseShopList_;
	
	/*----------------------------------------------------*/
	/*! 現在のパッケージタイプを取得
	 * @param		なし
	 * @return		パッケージタイプ
	 */
	public static ePackage getCurrentPackage(){
		// This is a compile-time constant, so every lookup keyed on the current package uses
		// Japan.
		return CurrentPackageType;
	}
	
	/*----------------------------------------------------*/
	/*! 　
	 * @param		lang 言語
	 * @return		パッケージタイプ
	 */
	public static ePackage getPackageType(eLanguage lang){
		// A language with no entry logs a warning and returns Invalid. LanguageParam treats that
		// as a package mismatch.
		if(!packTypeDic_.ContainsKey(lang)){
			Debug.LogWarning("Not ContainKey : " + lang);
			return ePackage.Invalid;
		}
		return packTypeDic_[lang];
	}

	/*----------------------------------------------------*/
	/*! 　
	 * @param		pack_type パッケージタイプ
	 * @param		list 言語名リスト
	 * @return		なし
	 */
	public static void getPackageList(ePackage pack_type, ref List<string> list){
		// The caller's list is emptied first, so its old contents are replaced, not added to.
		list.Clear();
		if(!packLanguageList_.ContainsKey(pack_type)){
			Debug.LogError("Not Contain Package Type = " + pack_type);
		}
		// An unknown package still logs, then the indexer throws
		// KeyNotFoundException.
		list.AddRange(packLanguageList_[pack_type]);
	}

	/*----------------------------------------------------*/
    /*! 指定パッケージのデフォルト言語を取得
	 * @param		pack パッケージタイプ
	 * @return		eLanguage 言語
	 */
	public static eLanguage getDefaultLanguageByPackage(ePackage pack){
		// An unknown package logs a warning and falls back to Japan's default, JPN.
		if(!defaultLanguageList_.ContainsKey(pack)){
			Debug.LogWarning("Not Contain Package Type = " + pack);
			return defaultLanguageList_[ ePackage.Japan ];
		}
		return defaultLanguageList_[pack];
	}

	/*----------------------------------------------------*/
    /*! デフォルト言語を取得
     * 現在のパッケージがデフォルト言語になる
     * @return		eLanguage 言語
     */
	public static eLanguage getDefaultLanguage()
	{
		// With the current Japan package this returns JPN.
		return getDefaultLanguageByPackage(CurrentPackageType);
	}

	/*----------------------------------------------------*/
	/*! 　
	 * @param		pack パッケージタイプ
	 * @return		店利用するか
	 */
	public static bool isUseShop(ePackage pack){
		// An unknown package logs an error and then the indexer throws KeyNotFoundException. Both
		// known packages map to true.
		if(!UseShopList_.ContainsKey(pack)){
			Debug.LogError("Not Contain Package Type = " + pack);
		}
		return UseShopList_[pack];
	}

	/// <summary>
	/// Reads LanguageParam.LANG_* values. Those are static field initializers, so they are set
	/// before LanguageParam's static constructor runs.
	/// </summary>
	static PackageParam(){
		
		// static初期化<----やめい

		// PackageTypeDic初期化
        packTypeDic_ = new Dictionary<eLanguage, ePackage>()
        {
			{ eLanguage.JPN,		ePackage.Japan },
            { eLanguage.GBR,		ePackage.Worldwide },
			{ eLanguage.FRN,		ePackage.Worldwide },
			{ eLanguage.ESP,		ePackage.Worldwide },
			{ eLanguage.GER,		ePackage.Worldwide },
			{ eLanguage.ITA,		ePackage.Worldwide },
        };

		// パッケージ
		packLanguageList_ = new Dictionary<ePackage, List<string>>()
		{
			{ ePackage.Japan, 
				new List<string>()
				{
					LanguageParam.LANG_JPN,
				}
			},
			{ ePackage.Worldwide, 
				new List<string>()
				{
					LanguageParam.LANG_GBR,
					LanguageParam.LANG_FRN,
					LanguageParam.LANG_ESP,
					LanguageParam.LANG_GER,
					LanguageParam.LANG_ITA,
				}
			},
		};
        defaultLanguageList_ = new Dictionary<ePackage, eLanguage>()
        {
            { ePackage.Japan,		eLanguage.JPN },
            { ePackage.Worldwide,	eLanguage.GBR },
        };

		UseShopList_ = new Dictionary<ePackage, bool>()
		{
			{ ePackage.Japan,		true },
			{ ePackage.Worldwide,	true },
		};
	}
}
