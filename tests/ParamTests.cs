/*
 * Checks the scene-name builders, language fallback, the debug log gate, Aes round trips and
 * Bitmap bit packing, each against fixed expected values.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

// Scene names, the debug log wrapper, Aes and Bitmap.
public class ParamTests
{
	[Fact]
	public void SceneNamesCarryTheMysteryNumberAndTheLanguage()
	{
		Host.Reset();
		Assert.Equal("title_JPN", Scene.getSceneName(eSceneSetter.Title));
		Assert.Equal("game_initialize", Scene.getSceneNameByLanguage(eSceneSetter.GameInitialize, eLanguage.GBR));
		// Names are built as a base, an optional mystery prefix like m003 (index 2 gives 003), and
		// a language suffix. Scenes such as game_initialize carry no suffix.
		Assert.Equal("evaluation_top_GBR", Scene.getSceneNameByLanguage(eSceneSetter.Evaluation, eLanguage.GBR));
		Assert.Equal("m001_battle_JPN", Scene.getMainSceneName(0, eMainScenes.Battle));
		Assert.Equal("m003_spot3_GBR", Scene.getMainSpotTopSceneNameByLanguage(2, 3, eLanguage.GBR));
		// Spot 0 drops the number, so spot 3 gives m003_spot3 and spot 0 gives m003_spot.
		Assert.Equal("m003_spot_GBR", Scene.getMainSpotTopSceneNameByLanguage(2, 0, eLanguage.GBR));
		Assert.Equal("m002_select_FRN", Scene.getSceneNameByLanguage(1, eScene.MysterySelect, eLanguage.FRN));
		// Asking for a per-mystery name of a scene that has none returns an empty string.
		Assert.Equal("", Scene.getSceneNameByLanguage(1, eScene.Title, eLanguage.FRN));
		Assert.Equal("main_top_common_resources_ITA", Scene.getMainTopCommonResourcesSceneNameByLanguage(eLanguage.ITA));
		Assert.Equal(eMainScenes.Prolougue2, Scene.getMainScene(Scene.getMainState(eMainScenes.Prolougue2)));
		// Main scene to main state maps both ways, and a scene with no state gives Invalid.
		Assert.Equal(eMainState.Invalid, Scene.getMainState(eMainScenes.SaveData));
	}

	[Fact]
	public void LanguagesOutsideThePackageFallBackToItsDefault()
	{
		Host.Reset();
		Application.systemLanguage = SystemLanguage.English;
		// English isn't a JPN package language, so the current language falls back to JPN.
		Assert.Equal(eLanguage.JPN, LanguageParam.getCurrentLanguage());
		Assert.Equal("", LanguageParam.getLanguageName(eLanguage.Invalid));
		Assert.Equal(eLanguage.GBR, PackageParam.getDefaultLanguageByPackage(ePackage.Worldwide));

		List<string> list = new List<string>();
		PackageParam.getPackageList(ePackage.Worldwide, ref list);
		// Filling the same list twice leaves five names, not ten; after Clear the call fills it
		// again.
		PackageParam.getPackageList(ePackage.Worldwide, ref list);
		Assert.Equal(new List<string> { "GBR", "FRN", "ESP", "GER", "ITA" }, list);
		list.Clear();
		PackageParam.getPackageList(ePackage.Worldwide, ref list);
		Assert.Equal(5, list.Count);
	}

	[Fact]
	public void TheGameLogsOnlyWhileADebugMenuFactoryExists()
	{
		Host.Reset();
		// This line is dropped because no DebugMenuFactory exists yet. Warnings logged afterwards
		// are recorded with a Warning: prefix.
		Debug.Log("release line");
		Boot.Spawn<DebugMenuFactory>("DebugMenuFactory");
		Debug.LogWarning("debug line");
		Assert.Equal(new List<string> { "Warning: debug line" }, UnityEngine.Debug.Lines);
	}

	[Fact]
	public void AesRoundTripsWithAFreshIVEachTime()
	{
		byte[] plain = Encoding.UTF8.GetBytes("case file 001");
		byte[] first = Aes.Encrypt(plain);
		byte[] second = Aes.Encrypt(plain);
		// The 13 input bytes pad to one 16-byte block, yet each output is 32 bytes and differs
		// between calls. Both still decrypt on their own, so whatever varies per call travels
		// inside the ciphertext.
		Assert.NotEqual(first, second);
		Assert.Equal(32, first.Length);
		Assert.Equal(plain, Aes.Decrypt(first));
		Assert.Equal(plain, Aes.Decrypt(second));
	}

	[Fact]
	public void BitmapPacksFieldsAndIgnoresBitsOutsideTheInt()
	{
		Bitmap bitmap = new Bitmap();
		// Arguments are value, shift and width: 6 in 3 bits at shift 8 gives 6 << 8.
		bitmap.setValue(6, 8, 3);
		Assert.Equal(6 << 8, bitmap.getValue());
		bitmap.setValue(9, 8, 3);
		// 9 does not fit 3 bits and is cut to 1.
		Assert.Equal(1, bitmap.getValue(8, 3));
		bitmap.setFlg(31, true);
		// Flag 31 is the sign bit, so the int goes negative, and flag 32 lies outside the int and
		// is ignored.
		Assert.True(bitmap.getValue() < 0);
		bitmap.setFlg(32, true);
		Assert.False(bitmap.getFlg(32));
		// Bits 30 to 33 read back as 2: bit 31 is set, bit 30 is clear, and bits 32 and 33 do not
		// exist.
		Assert.Equal(2, bitmap.getValue(30, 4));
	}
}
