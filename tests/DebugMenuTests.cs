using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The debug menu opened by its corner gesture and read and pressed through the stand-in's
// GUI, as a person would: its pages, the overlays they load, the event viewer and the payment page.
public class DebugMenuTests
{
	SaveDataMediator mediator_;

	public DebugMenuTests()
	{
		PlayerPrefs.DeleteAll();
		MainStateMng.resetState();
		Fade.setColor(new Color(0f, 0f, 0f, 0f));
		mediator_ = Boot.Start();
		DebugEventViewer.CurrentMysteryID = DebugEventViewer.CurrentCategoryID = -1;
		DebugEventViewer.IsPlayEventViewer = false;
	}

	// A touch released in the top-left corner (on the menu's title, if open), then one in the top-right.
	static void gesture()
	{
		Input.ReleaseMouse(new Vector3(50f, Screen.height - 10f, 0f));
		Host.RunFrames(1);
		Input.ReleaseMouse(new Vector3(Screen.width - 10f, Screen.height - 10f, 0f));
		Host.RunFrames(2);
	}

	static List<string> labels()
	{
		return GUI.Drawn.Select(c => c.text).ToList();
	}

	// As a person would, waits a few frames for the control to be drawn.
	static DrawnControl find(string text)
	{
		Host.RunUntil(() => GUI.Drawn.Any(c => c.text.StartsWith(text)), 10);
		DrawnControl control = GUI.Drawn.FirstOrDefault(c => c.text.StartsWith(text));
		Assert.True(control != null, "not drawn: " + text + " in " + string.Join("|", labels()));
		return control;
	}

	// A press is drawn in one frame and executed in the next, which draws the result.
	static void click(DrawnControl control)
	{
		GUI.Click(control);
		Host.RunFrames(2);
	}

	static void click(string text)
	{
		click(find(text));
	}

	// The left or right step button of the row whose label starts with text, pressed times times.
	static void step(string text, bool right, int times = 1)
	{
		for (int i = 0; i < times; i++) {
			DrawnControl row = find(text);
			click(GUI.Drawn.First(c => c.rect.y == row.rect.y && c.text == (right ? ">" : "<")));
		}
	}

	[Fact]
	public void TheCornerGestureOpensTheMenuWhosePagesShowTheirRowsAndChangeWhatTheyName()
	{
		SaveTests.SetupMystery(mediator_);
		Timer timer = Boot.Spawn<Timer>("timer");
		Boot.Spawn<MainSetting>("main_setting", m => { m.Cards = new[] { Boot.Spawn<CardSetting>("m001_card02") }; m.StageTimer = timer; });
		Host.RunFrames(1);
		Assert.Empty(GUI.Drawn);
		gesture();
		Assert.Equal("MenuTop", labels()[0]);
		List<string> pages = labels().Skip(1).ToList();
		Assert.Contains("Flag", pages);
		for (int i = 0; i < pages.Count; i++) {
			click(GUI.Drawn[i + 1]);
			Assert.Equal(new[] { "Back", pages[i] }, labels().Take(2));
			click("Back");
			Assert.Equal("MenuTop", labels()[0]);
		}

		click("Flag");
		step("FlagID", true, 3);
		click("Flg       : False");
		Assert.Contains("Flg       : True", labels());
		Assert.Equal(1 << 3, PlayerPrefs.GetInt("F000000000"));
		click("Back");
		click("GlobalFlag");
		click("HighSpeed : False");
		step("FlagID", true, 3);
		click("HighSpeed : True");
		step("FlagID", true);
		click("Flg       : False");
		Assert.Contains("FlagID    : 301", labels());
		click("Back");
		click(GUI.Drawn.Last(c => c.text == "Card"));
		step("Owning", true);
		step("TitleLv", true, 2);
		Assert.Equal(1 | 2 << 4, PlayerPrefs.GetInt("m001_card02000"));
		click("Back");
		click("Timer");
		step("Limit", false);
		Assert.Equal(59f, timer.getLimit());
		click("Back");
		click("SystemData");
		mediator_.saveSlotUseFlg(1);
		step("SelectSlot", true);
		Assert.Contains("SelectSlot : 1 : USE ", labels());
		click("Delete");
		Assert.False(mediator_.isUseSlot(1));
		Assert.Contains("SelectSlot : 1 : ", labels());
		gesture();
		Assert.Empty(GUI.Drawn);
		Input.PressKey(KeyCode.Menu);
		Host.RunFrames(2);
		Assert.Equal("MenuTop", labels()[0]);
		Input.PressKey(KeyCode.Menu);
		Host.RunFrames(2);
		Assert.Empty(GUI.Drawn);
		Assert.True(Boot.Start().getGameData(0).getGlobalFlag().isFlagOn(301));
	}

	static string overlay(string name)
	{
		return GameObject.Find(name).GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void OverlaysLoadFromTheirPagesInDebugBuildsAndShowTheBlockAndTheRunningEvents()
	{
		Host.Levels["block_all_icon"] = () => Boot.Spawn<DebugBlockAllIcon>("BlockAllIcon_dbg", o => o.gameObject.AddComponent<SpriteText>());
		Host.Levels["event_player"] = () => Boot.Spawn<DebugEventPlayer>("EventPlayer_dbg", o => o.gameObject.AddComponent<SpriteText>());
		Host.Levels["fps"] = () => new GameObject("FPS");
		Boot.Spawn<EventOpenURL>("open_support", e => e.URL = "http://localhost/support");
		gesture();
		click("BlockAllIcon");
		click("Load");
		Host.RunFrames(1);
		Assert.Equal("NoBlock 0", overlay("BlockAllIcon_dbg"));
		BlockAllIcon.Instance.block(true);
		Host.RunFrames(1);
		Assert.Equal("[#ff8800]Blocking 1\nBlockPosZ [0]", overlay("BlockAllIcon_dbg"));
		BlockAllIcon.Instance.block(false);
		Input.PressKey(KeyCode.Z);
		Host.RunFrames(1);
		Assert.True(Time.timeScale == 99f && TalkSetting.Instance.DebugTalkAutoSend);
		Input.PressKey(KeyCode.C);
		Host.RunFrames(1);
		Assert.True(Time.timeScale == 1f && !TalkSetting.Instance.DebugTalkAutoSend);
		click("Unload");
		Host.RunFrames(1);
		Assert.Null(GameObject.Find("BlockAllIcon_dbg"));

		click("Back");
		click("EventPlayer");
		click("Load");
		Host.RunFrames(1);
		Assert.Equal("[#ffffff]AutoEvent : Idling\n[#ffffff]EventItem : Idling", overlay("EventPlayer_dbg"));
		click("open_support");
		Assert.Equal("[#ffffff]AutoEvent : Idling\n[#ff8800]EventItem : Executing 1", overlay("EventPlayer_dbg"));
		Assert.Equal(new List<string> { "http://localhost/support" }, Application.OpenedURLs);

		DebugLoadScene loader = Boot.Spawn<DebugLoadScene>("debug_load", l => l.LoadSceneNames = new[] { "fps" });
		Assert.True(Host.RunUntil(loader.isStarted));
		Assert.NotNull(GameObject.Find("FPS"));

		Boot.Start(Boot.Version, false);
		Host.Levels["fps"] = () => new GameObject("FPS");
		Host.Levels["event_player"] = () => Boot.Spawn<DebugEventPlayer>("EventPlayer_dbg", o => o.gameObject.AddComponent<SpriteText>());
		loader = Boot.Spawn<DebugLoadScene>("debug_load", l => l.LoadSceneNames = new[] { "fps" });
		Application.LoadLevelAdditive("event_player");
		Assert.True(Host.RunUntil(loader.isStarted));
		Host.RunFrames(1);
		Assert.Null(GameObject.Find("FPS"));
		Assert.Null(GameObject.Find("EventPlayer_dbg"));
	}

	[Fact]
	public void AnEventViewerEntryChangesToItsSceneSetsUpTheSaveDataAndPlaysTheEvent()
	{
		DebugEventViewItem item = Boot.Spawn<DebugEventViewItem>("event_view_item", i => i.RootDirectoryInfo.Mysterys.Add(new DebugEventViewer.DirectoryMystery {
			Name = "Case 1",
			Categorys = { new DebugEventViewer.DirectoryCategory { Name = "Talk", Events = { new DebugEventViewer.EventInfo {
				Name = "support", EventName = "question_events/open_support", Scene = DebugEventViewer.eViewerScene.Question,
				FlagIDs = { 4 }, CardNames = { "m001_card01" }, LoadTalkerNames = { "talker_detective" },
			} } } },
		}));
		Boot.Spawn<DebugEventViewer>("event_viewer", v => v.EventViewItem = item);
		Host.Levels["main_top_JPN"] = () => {
			Boot.Spawn<MainSetting>("main_setting");
			Boot.Spawn<EventOpenURL>("open_support", e => e.URL = "http://localhost/support", new GameObject("question_events").transform);
		};
		Host.Levels["m001_save_data_JPN"] = () => Boot.Spawn<SaveMysteryDataSetter>("save_data", s => {
			s.MysteryData.Questions = new[] { new SaveQuestionData { Name = "q01" } };
			s.MysteryData.Cards = new[] { new SaveCardData { Name = "m001_card01" } };
		});
		Host.Levels["talker_detective"] = () => new GameObject("detective");
		gesture();
		click("EventViewer");
		click("Case 1");
		click("Talk");
		click("support");
		Assert.True(Host.RunUntil(() => Application.OpenedURLs.Count > 0));
		Assert.Equal("main_top_JPN", Application.loadedLevelName);
		Assert.Equal(new List<string> { "http://localhost/support" }, Application.OpenedURLs);
		SaveMysteryData data = mediator_.getCurrentMysteryData();
		Assert.True(data.isFlagOn(4) && data.getCardData("m001_card01").isOwning());
		Assert.Equal(eMainState.Question, data.StartState);
		Assert.True(mediator_.getCurrentMysteryEnvData().IsPlaying && TalkResources.Instance.isLoadedTalkerScene("talker_detective"));

		gesture();
		Host.RunFrames(2);
		Assert.Equal(new[] { "Back", "Talk", "support" }, labels());
		click("Back");
		click("Back");
		Assert.Equal(new[] { "Back", "EventViewer", "Case 1" }, labels());
		click("Back");
		Assert.Equal(-1, DebugEventViewer.CurrentMysteryID);
		Assert.Empty(Object.FindObjectsOfType(typeof(DebugMenuViewerMystery)));
	}

	// The page shows "Requesting" while the store is asked and for ten draws after.
	static void buy(string text)
	{
		click(text);
		Assert.True(Host.RunUntil(() => !labels().Contains("Requesting"), 20));
	}

	[Fact]
	public void TheBuyButtonLeavesTheMysteryUnpaidUnlessTheStoreConfirms()
	{
		gesture();
		click("Payment");
		Assert.Contains("Payment Info[mystery_002]", labels());
		click(GUI.Drawn[2]);
		GUI.Type("mystery_002");
		Host.RunFrames(2);
		Assert.Equal("mystery_002", GUI.Drawn[2].text);
		buy("Buy Free ProductID");
		Assert.Contains("Buy : False", labels());
		Assert.False(mediator_.isPlayable(Boot.PaidMysteryID));
		buy("Restore");
		Assert.False(mediator_.isPlayable(Boot.PaidMysteryID));

		try {
			CallPayment.ConfirmPurchase = true;
			buy("Buy Payment Info");
			Assert.Contains("Buy : True", labels());
			Assert.True(mediator_.isPlayable(Boot.PaidMysteryID));
			click("Buy : True");
			Assert.False(mediator_.isPlayable(Boot.PaidMysteryID));
			buy("Restore");
			Assert.True(mediator_.isPlayable(Boot.PaidMysteryID));
			click("ConsumeAll");
			click("Buy : True");
			buy("Restore");
			Assert.False(mediator_.isPlayable(Boot.PaidMysteryID));
		} finally {
			CallPayment.ConfirmPurchase = false;
			CallPayment.consumeAll();
		}
	}

	static DebugSaveData preset()
	{
		return Boot.Spawn<DebugSaveData>("debug_save_data", d => {
			d.SelectSlotID = 2;
			d.StartState = eMainState.Spot;
			d.IsClear = true;
			d.GameFlags = new[] { new DebugFlagParameter { ID = 5, IsOn = true } };
			d.Card = new[] { new DebugCardParameter { Name = "m001_card02", IsOwning = true } };
			d.CollectNum = 9;
			d.AnswerNum = 12;
		});
	}

	[Fact]
	public void ASaveDataPresetGoesOverTheMysteryDataInDebugBuildsAndTheEvaluationOverlayShowsIt()
	{
		preset();
		SaveMysteryData data = SaveTests.SetupMystery(mediator_);
		Assert.Equal(2, mediator_.getSelectSaveSlot());
		Assert.True(mediator_.getMysteryEnvData(Boot.FreeMysteryID, 2).IsClear);
		Assert.True(data.getCardData("m001_card02").isOwning());
		Assert.Equal(eMainState.Spot, data.StartState);
		Assert.Equal(1 << 5, PlayerPrefs.GetInt("F000002000"));

		Host.Levels["evaluation_param"] = () => Boot.Spawn<DebugEvaluationParam>("DBG_ShowEvaluationParam", o => o.gameObject.AddComponent<SpriteText>());
		Host.Levels["judge001"] = () => Boot.Spawn<EvaluationJudgeSetting>("Judge001", j => { j.MinCardNum = 1; j.MaxCardNum = 2; });
		gesture();
		click("EvaParams");
		click("Load");
		Host.RunFrames(3);
		string text = overlay("DBG_ShowEvaluationParam");
		Assert.StartsWith("[#ff0000]Collect Percent: [#ffffff]0.75\n", text);
		Assert.Contains("  MaxCard: [#ffffff]2\n[#ff8800]  NowCard: [#ffffff]1\n", text);
		step("FontScale", true);
		Assert.Contains("FontScale 16", labels());

		mediator_ = Boot.Start(Boot.Version, false);
		preset();
		SaveTests.SetupMystery(mediator_);
		Assert.Equal(0, mediator_.getSelectSaveSlot());
	}

	[Fact]
	public void StepsStayInTheirRangeEveryStepPressCountsAndAnEmptyRangeStepsNothing()
	{
		// A mystery with no markers: the MarkerFlag page's marker list is empty.
		Host.RunUntil(Boot.Spawn<SaveMysteryDataSetter>("save_data", s => s.MysteryData.Questions = new[] { new SaveQuestionData { Name = "q01" } }).isSetup);
		gesture();
		click("SystemData");
		step("SelectSlot", false);
		Assert.Contains("SelectSlot : 0 : ", labels());
		step("SelectSlot", true, 3);
		Assert.Contains("SelectSlot : 2 : ", labels());
		click("Back");
		click("Game");
		step("Time.Scale", true);
		Assert.Contains("Time.Scale : 1.1", labels());
		click("Set Time.Scale Max");
		step("Time.Scale", true);
		Assert.Equal(99.99999f, Time.timeScale);
		step("Enable Stop Trigger", false);
		Assert.True(Global.Instance.EnableStopTrigger);
		click("Back");
		click("MarkerFlag");
		step("MarkerID", true);
		step("MarkerID", false);
		Assert.Contains("MarkerID  : 0", labels());
		click("Back");
		click("MysteryData");
		step("Start State", false);
		Assert.Contains("Start State Question", labels());
		click("Back");
		click("Mystery Env");
		step("Focus FileNo", true, 2);
		Assert.Contains("Focus MysteryID -1", labels());
		Assert.Contains("No Save Data", labels());
	}

	// Each term is a story flag from flag on: appear, unlock at level 0, level up from 0 and from 1.
	static TermsChecker.QuestionTerms terms(string name, int flag)
	{
		return new TermsChecker.QuestionTerms {
			Name = name,
			AppearTerms = new[] { new FlagParam { FlagID = flag } },
			UnLockTerms = new[] { new FlagParam { FlagID = flag + 1 } },
			LvUpTerms = new[] { new FlagParam { FlagID = flag + 2 }, new FlagParam { FlagID = flag + 3 } },
		};
	}

	[Fact]
	public void QuestionPagesForceTheTermsOfTheCurrentMysterysQuestions()
	{
		SaveMysteryData data = SaveTests.SetupMystery(mediator_);
		Boot.Spawn<TermsChecker>("main001_terms_checker", c => c.Questions = new[] { terms("q01", 20), terms("q02", 30) });
		gesture();
		click("Question");
		Assert.Contains("Lock      : False", labels());
		step("Clear", true);
		Assert.Contains("Appear    : True", labels());
		Assert.Contains("Lock      : False", labels());
		Assert.True(data.isFlagOn(20) && data.isFlagOn(21) && data.isFlagOn(22));
		Assert.Equal(1, data.Questions[0].Level);
		click("Back");
		click("AllQuestion");
		step("AllAppear", true);
		click("AllLvUp");
		Assert.True(data.Questions[1].IsAppear);
		Assert.Equal(new[] { 2, 1 }, data.Questions.Select(q => q.Level));
	}
}
