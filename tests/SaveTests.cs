/*
 * Tests the save system through SaveDataMediator and the data objects it hands out, checking both
 * in-memory values and the PlayerPrefs keys they write. Each test boots from cleared prefs,
 * changes data, often boots again on the same prefs and checks what was reloaded. Tests share
 * global state through PlayerPrefs, the singletons and the frame loop, so parallel runs are
 * disabled for the assembly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The save system, booted by the example's start and driven by the stand-in's frame loop.
public class SaveTests
{
	public SaveTests()
	{
		// Every test starts from empty prefs and a reset main state, so the first Boot.Start in it
		// is a first boot.
		PlayerPrefs.DeleteAll();
		MainStateMng.resetState();
	}

	// The mystery's save-data scene: its setter names the questions, cards and markers.
	public static SaveMysteryData SetupMystery(SaveDataMediator mediator)
	{
		SaveMysteryDataSetter setter = Boot.Spawn<SaveMysteryDataSetter>("save_data", s => {
			s.MysteryData.Questions = new SaveQuestionData[] { new SaveQuestionData { Name = "q01" }, new SaveQuestionData { Name = "q02" } };
			s.MysteryData.Cards = new SaveCardData[] { new SaveCardData { Name = "m001_card01" }, new SaveCardData { Name = "m001_card02" } };
			s.MysteryData.MarkerParamIDs = new int[] { 10, 11 };
		});
		Assert.True(Host.RunUntil(setter.isSetup));
		return mediator.getCurrentMysteryData();
	}

	[Fact]
	public void FirstBootWritesFreshDataALaterBootLoadsItANewVersionClearsIt()
	{
		SaveDataMediator mediator = Boot.Start();
		// A first boot marks the prefs as initialized and leaves every slot unused.
		Assert.Equal(1, PlayerPrefs.GetInt(SaveDataStrings.Initialized));
		Assert.False(mediator.isUseSlot(0));
		mediator.getGameData(1).saveSelectMysteryID(4);

		mediator = Boot.Start();
		Assert.Equal(4, mediator.getSelectMysteryID(1));

		// Booting with a higher version wipes saved data, resets the selected mystery to 0, stores
		// the new version and logs the version-up warning.
		mediator = Boot.Start(Boot.Version + 1);
		Assert.Equal(0, mediator.getSelectMysteryID(1));
		Assert.Equal(Boot.Version + 1, PlayerPrefs.GetInt(SaveDataStrings.verName));
		Assert.Contains("Warning: Clear SaveData !!!! VerUp -> 1 to 2", UnityEngine.Debug.Lines);
	}

	[Fact]
	public void SlotsAreUsedAndDeletedAndKeepTheirOwnGameData()
	{
		SaveDataMediator mediator = Boot.Start();
		mediator.saveSlotUseFlg(2);
		mediator.setSelectSaveSlot(2);
		SaveGameData game = mediator.getCurrentGameData();
		game.saveSelectMysteryID(1);
		game.saveDate();
		game.getGlobalFlag().setFlag(9, true);
		game.saveGlobalFlag();
		// Game data, the global flag and env data are all written for slot 2 only. The reboot then
		// shows them in slot 2, with slot 0 unused and its flag 9 off.
		mediator.getMysteryEnvData(Boot.FreeMysteryID, 2).setClearFlg(true);

		mediator = Boot.Start();
		Assert.True(mediator.isUseSlot(2));
		Assert.False(mediator.isUseSlot(0));
		game = mediator.getGameData(2);
		Assert.Equal(1, game.getSelectMysteryID());
		Assert.Equal(DateTime.Now.Year.ToString(), game.getDateData().getYear());
		// Month is stored with two digits, so March reads back as 03.
		Assert.Equal(DateTime.Now.Month.ToString("D2"), game.getDateData().getMonth());
		Assert.True(game.getGlobalFlag().isFlagOn(9));
		Assert.False(mediator.getGameData(0).getGlobalFlag().isFlagOn(9));

		// Deleting the slot clears its use flag and its mystery status.
		mediator.deleteSlot(2);
		Assert.False(mediator.isUseSlot(2));
		Assert.False(mediator.getMysteryEnvData(Boot.FreeMysteryID, 2).IsClear);
	}

	[Fact]
	public void SlotIndexesOutsideTheThreeSlotsAreRefused()
	{
		SaveDataMediator mediator = Boot.Start();
		// Valid slot indexes are 0 to 2. Anything else gives null, -1 or false, and saving a use
		// flag for it only logs a warning.
		Assert.Null(mediator.getGameData(3));
		Assert.Null(mediator.getMysteryEnvData(Boot.FreeMysteryID, -1));
		Assert.Equal(-1, mediator.getSelectMysteryID(3));
		Assert.False(mediator.isUseSlot(3));
		mediator.saveSlotUseFlg(3);
		Assert.Contains("Warning: Over Save Slot Index : 3", UnityEngine.Debug.Lines);
	}

	[Fact]
	public void OnlyChangedGlobalFlagUnitsAreWritten()
	{
		SaveDataMediator mediator = Boot.Start();
		// A value planted in another flag unit must survive the save, showing that units the
		// change did not touch are not rewritten.
		PlayerPrefs.SetInt("GF00001000", 99);
		mediator.getGameData(0).getGlobalFlag().setFlag(3, true);
		Assert.False(PlayerPrefs.HasKey("GF00000000"));
		mediator.getGameData(0).saveGlobalFlag();
		// Flag 3 alone gives 1 << 3 = 8 in the first unit, and it is only written when
		// saveGlobalFlag is called.
		Assert.Equal(8, PlayerPrefs.GetInt("GF00000000"));
		Assert.Equal(99, PlayerPrefs.GetInt("GF00001000"));
	}

	[Fact]
	public void MysteryStatusIsStoredPerSlotAndReloaded()
	{
		SaveDataMediator mediator = Boot.Start();
		SaveMysteryEnvData env = mediator.getMysteryEnvData(Boot.FreeMysteryID, 1);
		env.setAppearFlg(true);
		env.setPlayingFlg(true);
		env.setClearFlg(true);
		env.setNewClearFlg(true);
		env.setOnePlayedFlg(true);
		env.setArriveQuestionFlg(true);
		env.setUnLockFlg(true);
		env.setRank(eRank.AA, false);
		env.setPrevRank(eRank.B, true);
		// Changing env data shows the save icon, which hides again within 20 frames.
		Assert.True(SaveIcon.Instance.IsShow());
		Host.RunFrames(20);
		Assert.False(SaveIcon.Instance.IsShow());

		mediator = Boot.Start();
		env = mediator.getMysteryEnvData(Boot.FreeMysteryID, 1);
		Assert.True(env.IsAppear && env.IsPlaying && env.IsClear && env.IsNewClear);
		Assert.True(env.IsOncePlayed && env.IsArriveQuestion && env.IsUnLock);
		Assert.Equal(eRank.AA, env.Rank);
		Assert.Equal(eRank.B, env.PrevRank);
		Assert.False(mediator.getMysteryEnvData(Boot.FreeMysteryID, 0).IsAppear);
		List<int> keys = new List<int>();
		mediator.getMysteryEnvDataKeys(ref keys, 1);
		// Only mysteries with env data in the slot are listed. The paid mystery has none because
		// it was never bought.
		Assert.Equal(new List<int> { Boot.FreeMysteryID }, keys);
		Assert.Null(mediator.getMysteryEnvData(Boot.PaidMysteryID, 1));
	}

	[Fact]
	public void CurrentMysteryDataIsSetUpForTheSelectedSlotAndStoredPacked()
	{
		SaveDataMediator mediator = Boot.Start();
		mediator.setSelectSaveSlot(1);
		SaveMysteryData data = SetupMystery(mediator);
		data.setFlag(500, true);
		data.setMissFlag(95, true);
		data.setMarkerParamID(11);
		data.setMarkerFlag(63, true);
		data.setStartState(eMainState.Spot);
		data.setSubID(1);
		data.setPro2Collect(true);
		data.setCollectNum(100);
		data.setAnswerNum(200);
		data.addDetectiveMinusNum(5);
		data.addBreakNum(1);
		data.addSleepNum(27);
		data.DBG_setMaxChainCollectNum(127);
		data.setCurrentChainCollectNum(3);
		data.getCardData("m001_card02").setOwning(true);
		data.getCardData("m001_card02").setLv(eCardTextType.Age, 3);
		data.getQuestionData("q02").setLevel(2);
		data.updateAllData();
		// Trace of the packed values: CollectNum 100 sits at bit 0, AnswerNum 200 from bit 7 and
		// DetectiveMinus 5 from bit 15. BreakNum 1 sits at bit 0, SleepNum 27 from bit 5,
		// MaxChainCollectNum 127 from bit 10 and CurrentChainCollectNum 3 from bit 17. The card
		// stores ownership in bit 0 and its Age level 3 from bit 8.
		Assert.Equal(100 | 200 << 7 | 5 << 15, PlayerPrefs.GetInt("EMD1000001"));
		Assert.Equal(1 | 27 << 5 | 127 << 10 | 3 << 17, PlayerPrefs.GetInt("EMD2000001"));
		Assert.Equal(1 | 3 << 8, PlayerPrefs.GetInt("m001_card02001"));

		mediator = Boot.Start();
		mediator.setSelectSaveSlot(1);
		data = SetupMystery(mediator);
		// Reloading restores every field for slot 1. Neighbouring flag 501 stays off.
		Assert.True(data.isFlagOn(500) && !data.isFlagOn(501));
		Assert.True(data.isMissFlagOn(95));
		Assert.Equal(11, data.getTmpMarkerParamID());
		Assert.True(data.isMarkerFlagOn(63));
		data.setMarkerParamID(10);
		// Marker flags belong to the marker param ID in use, so after switching to 10, flag 63 set
		// under 11 reads off.
		Assert.False(data.isMarkerFlagOn(63));
		Assert.Equal(eMainState.Spot, data.StartState);
		Assert.Equal(1, data.SubID);
		Assert.True(data.Pro2Collect);
		Assert.Equal(new[] { 100, 200, 5, 1, 27, 127, 3 }, new[] { data.CollectNum, data.AnswerNum, data.DetectiveMinus,
			data.BreakNum, data.SleepNum, data.MaxChainCollectNum, data.CurrentChainCollectNum });
		Assert.Equal(1, data.getOwningCard());
		Assert.Equal(3, data.getCardData("m001_card02").getLv(eCardTextType.Age));
		Assert.Equal(2, data.getQuestionData("q02").getLevel());
		Assert.Null(data.getQuestionData("q03"));
	}

	[Fact]
	public void MysteryDataSettersStayInMemoryUntilTheirFieldIsUpdated()
	{
		SaveDataMediator mediator = Boot.Start();
		SaveMysteryData data = SetupMystery(mediator);
		data.setCollectNum(9);
		data.setAnswerNum(7);
		data.setFlag(1, true);
		// Only the CollectNum field is written here, taking the in-memory 9. AnswerNum and flag 1,
		// never updated, reload as 0 and off, and the later 130 is lost.
		data.updateEvaluationData1(SaveMysteryData.eEvaluationBit1.CollectNum, 7);
		data.setCollectNum(130);

		mediator = Boot.Start();
		data = SetupMystery(mediator);
		Assert.Equal(9, data.CollectNum);
		Assert.Equal(0, data.AnswerNum);
		Assert.False(data.isFlagOn(1));
		data.setCollectNum(130);
		// CollectNum keeps the low seven bits, so 130 - 128 = 2.
		Assert.Equal(2, data.CollectNum);
	}

	[Fact]
	public void CardLevelsTakeTwoBitsEach()
	{
		Boot.Start();
		SaveCardData card = new SaveCardData { Name = "card" };
		card.load(0);
		card.setGorgeousSheet(true);
		card.setLv(eCardTextType.Title, 2);
		card.setLv(eCardTextType.Category, 5);
		card.setLv(eCardTextType.Max, 1);
		Assert.False(PlayerPrefs.HasKey("card000"));
		card.updateSaveData();
		// Nothing is written until updateSaveData. Category's 5 keeps only its low two bits and
		// reads back as 1. Default was never set and reads 0.
		Assert.Equal(2 | 2 << 4 | 1 << 10, PlayerPrefs.GetInt("card000"));
		card.load(0);
		Assert.Equal(1, card.getLv(eCardTextType.Category));
		Assert.Equal(0, card.getLv(eCardTextType.Default));
	}

	[Fact]
	public void APaidMysteryPlaysOnlyOnceBoughtAndIsSoldOnlyInDebugBuilds()
	{
		SaveDataMediator mediator = Boot.Start();
		Assert.True(mediator.isPlayable(Boot.FreeMysteryID));
		Assert.False(mediator.isPlayable(Boot.PaidMysteryID));
		mediator.buyMystery(0);
		Assert.True(mediator.isPlayable(Boot.PaidMysteryID));
		// Buying mystery 0 makes the paid mystery playable and creates its appear data in every
		// slot checked. Selling removes both, and buying index 1 records nothing.
		Assert.True(mediator.getMysteryEnvData(Boot.PaidMysteryID, 2).IsAppear);
		mediator.sellMystery(0);
		Assert.False(mediator.isPlayable(Boot.PaidMysteryID));
		Assert.Null(mediator.getMysteryEnvData(Boot.PaidMysteryID, 2));
		mediator.buyMystery(1);
		Assert.False(mediator.getPaymentData().isBuy(1));

		mediator.buyMystery(0);
		// When the second argument is false, the purchase survives a reboot and sellMystery leaves
		// it playable.
		mediator = Boot.Start(Boot.Version, false);
		Assert.True(mediator.getPaymentData().isBuy(0));
		mediator.sellMystery(0);
		Assert.True(mediator.isPlayable(Boot.PaidMysteryID));
	}

	[Fact]
	public void PlayTimeIsSavedToTheSelectedSlotAndHeldWhileThePlayerIsAway()
	{
		SaveDataMediator mediator = Boot.Start();
		mediator.setSelectSaveSlot(1);
		SaveMysteryData data = SetupMystery(mediator);
		mediator.countStartPlayTime();
		Host.Pause(true);
		// Pausing saves play time to the selected slot, adds one to SleepNum and writes the
		// current year.
		Assert.Equal(1, data.SleepNum);
		Assert.Equal(DateTime.Now.Year.ToString(), PlayerPrefs.GetString("Year001"));
		Assert.Contains("SavePlayTime To Slot[1]", UnityEngine.Debug.Lines);

		UnityEngine.Debug.Lines.Clear();
		mediator.savePlayTime();
		mediator.recountPlayTime();
		mediator.savePlayTime();
		// While paused, further saves and recounts write nothing; saving works again after
		// unpausing.
		Assert.DoesNotContain("SavePlayTime To Slot[1]", UnityEngine.Debug.Lines);
		Host.Pause(false);
		mediator.savePlayTime();
		Assert.Contains("SavePlayTime To Slot[1]", UnityEngine.Debug.Lines);
	}

	[Fact]
	public void PlayTimeCarriesSecondsIntoMinutesAndMinutesIntoHours()
	{
		SavePlayTime time = new SavePlayTime();
		time.dbgForceSave(0, 1, 59, 50);
		// Trace: 1:59:50 plus 2:30:20 gives 70 seconds, so 10 carry 1. Minutes are 59 + 30 + 1 =
		// 90, so 30 carry 1. Hours are 1 + 2 + 1 = 4, and the reload finds the same 4.
		time.save(new TimeSpan(0, 2, 30, 20), 0);
		Assert.Equal(new[] { 4, 30, 10 }, new[] { time.getHour(), time.getMinute(), time.getSecond() });
		time.load(0);
		Assert.Equal(4, time.getHour());
	}

	[Fact]
	public void ReleaseVersionIsUpUntilItIsSaved()
	{
		SaveDataMediator mediator = Boot.Start();
		Assert.True(mediator.isReleaseVersionUp());
		// A version counts as up only until a value at least as high is saved. Saving a higher one
		// also clears it, and getLocalReleaseVersion returns that saved value.
		mediator.saveReleaseVersion(mediator.ReleaseVersion);
		Assert.False(mediator.isReleaseVersionUp());
		mediator.saveReleaseVersion(mediator.ReleaseVersion + 1);
		Assert.False(mediator.isReleaseVersionUp());
		Assert.Equal(mediator.ReleaseVersion + 1, mediator.getLocalReleaseVersion());
	}
}
