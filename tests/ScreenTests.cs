/*
 * The tests boot the save, event and UI singletons fresh for each case and assemble each screen
 * from spawned objects whose child names match the lookups in the screen's setup code. They then
 * drive frames through Host and check text, button states and saved data. The constructor resets
 * shared state before Boot.Start hands back the SaveDataMediator that every test reads and writes
 * through. The helpers add named children, wire buttons to EventPlayer's touch callback, read
 * SpriteText by path, and tap a button and then wait until the event player is idle.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Each screen built as its scene holds it (named children, components, fields) and run in
// the frame loop.
public class ScreenTests
{
	/// <summary>
	/// Assigned in the constructor; xUnit builds a new instance for each test, so each test gets
	/// the mediator from its own Boot.Start.
	/// </summary>
	SaveDataMediator mediator_;

	public ScreenTests()
	{
		// Prefs and main state are cleared before booting, so values an earlier test saved (the
		// volume test writes PlayerPrefs) don't reach this one.
		PlayerPrefs.DeleteAll();
		MainStateMng.resetState();
		// Alpha 0 leaves the fade fully transparent when each test starts.
		Fade.setColor(new Color(0f, 0f, 0f, 0f));
		mediator_ = Boot.Start();
	}

	/// <summary>
	/// Children are found later by FindChild, so the name must match what the screen looks up; no
	/// setup callback is passed.
	/// </summary>
	static T add<T>(Component parent, string name) where T : Component
	{
		return Boot.Spawn<T>(name, null, parent.transform);
	}

	/// <summary>
	/// Wiring to callTouchEvent routes a tap through the event player, which is what tap() waits
	/// on.
	/// </summary>
	static UIButton button(Component parent, string name)
	{
		UIButton button = add<UIButton>(parent, name);
		button.SetValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
		return button;
	}

	/// <summary>
	/// The path may hold slashes, as "window/text", to reach a grandchild.
	/// </summary>
	static string text(Component parent, string path)
	{
		return parent.transform.FindChild(path).GetComponent<SpriteText>().Text;
	}

	/// <summary>
	/// The assertion fails if RunUntil reports that the player never went idle after the tap.
	/// </summary>
	static void tap(UIButton button)
	{
		button.Tap();
		Assert.True(Host.RunUntil(() => !EventPlayer.Instance.isPlaying()));
	}

	/// <summary>
	/// The seven text children, the completion icon and the data icon are the parts the slot fills
	/// in. The UIButton on the slot's own object is what a tap on the slot hits. selectEvent is
	/// null for slots that are only displayed.
	/// </summary>
	static SaveSlotSetting slot(int number, EventItemBase selectEvent)
	{
		return Boot.Spawn<SaveSlotSetting>("slot" + number, s => {
			s.SlotNo = number;
			s.SelectEvent = selectEvent;
			foreach (string name in new[] { "date", "time", "play_text", "play_time", "clear_text", "clear_count", "newgame_text" }) {
				add<SpriteText>(s, name);
			}
			add<UIButton>(s, "complete_icon00");
			s.DataIcon = add<UIButton>(s, "data_icon");
			s.gameObject.AddComponent<UIButton>().SetValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
		});
	}

	[Fact]
	public void SaveSlotsShowTheirDataAndATapSelectsTheSlot()
	{
		// A completion entry for the free case is what lights complete_icon00 on the used slot
		// below.
		Global.Instance.CompleteInfo.Add(new CompleteInfo { MysteryIDs = new int[] { Boot.FreeMysteryID } });
		mediator_.saveSlotUseFlg(1);
		mediator_.getGameData(1).saveDate();
		// The forced play time is expected to display as "999:59" below.
		mediator_.getGameData(1).getPlayTime().dbgForceSave(1, 1234, 5, 0);
		mediator_.getMysteryEnvData(Boot.FreeMysteryID, 1).setClearFlg(true);
		// Slot 0 is never marked used and carries the create event; slot 1 is used and only
		// displayed.
		SaveSlotSetting empty = slot(0, Boot.Spawn<EventCreateSaveSlot>("create"));
		SaveSlotSetting used = slot(1, null);
		// Two frames let both slots run their setup before their children are read.
		Host.RunFrames(2);

		Assert.Equal("Start a new game", text(empty, "newgame_text"));
		Assert.False(empty.transform.FindChild("date").gameObject.activeSelf);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, empty.DataIcon.controlState);
		Assert.False(empty.transform.FindChild("complete_icon00").gameObject.activeSelf);
		System.DateTime now = System.DateTime.Now;
		// A "[#000000]" colour tag, then year/month/day with month and day padded to two digits.
		Assert.Equal("[#000000]" + now.Year + "/" + now.Month.ToString("D2") + "/" + now.Day.ToString("D2"), text(used, "date"));
		Assert.Equal("[#000000]999:59", text(used, "play_time"));
		// The single cleared case set above shows as "01", padded to two digits.
		Assert.Equal("[#000000]01", text(used, "clear_count"));
		Assert.Equal(UIButton.CONTROL_STATE.ACTIVE, used.DataIcon.controlState);
		Assert.Equal(UIButton.CONTROL_STATE.ACTIVE, used.transform.FindChild("complete_icon00").GetComponent<UIButton>().controlState);

		// Selecting slot 1 first makes the check below prove that the tap moved the selection to
		// 0.
		mediator_.setSelectSaveSlot(1);
		tap(empty.GetComponent<UIButton>());
		Assert.Equal(0, mediator_.getSelectSaveSlot());
		// The tap ran EventCreateSaveSlot, which marked slot 0 as used.
		Assert.True(mediator_.isUseSlot(0));
	}

	[Fact]
	public void DeletingASlotClearsItShowsTheMessageAndWaitsForTheWindowToClose()
	{
		// Slot 0 must be in use for the delete to have something to clear.
		mediator_.saveSlotUseFlg(0);
		SystemWindow window = Boot.Spawn<SystemWindow>("system_window", w => { add<SpriteText>(w, "text"); add<UIButton>(w, "ok"); });
		SaveSlotSetting used = slot(0, null);
		// The tween's name matches the EventNames entry that EventPlaySlotTween plays.
		iTweenEvent tween = add<iTweenEvent>(used, "slot_tween");
		tween.tweenName = "select";
		SlotSelectMenuSetting menu = Boot.Spawn<SlotSelectMenuSetting>("sub_menu", m => { add<UIButton>(m, "select_menu_04"); add<SpriteText>(m, "text"); });
		EventPlaySlotTween slide = Boot.Spawn<EventPlaySlotTween>("slide", e => { e.Slots = new[] { used }; e.EventNames = new[] { "select" }; });
		EventDeleteSaveSlot delete = Boot.Spawn<EventDeleteSaveSlot>("delete", e => e.Slots = new[] { used });
		Host.RunFrames(2);
		// Turning the menu off and on re-runs its enable-time setup, which fills its text.
		menu.gameObject.SetActive(false);
		menu.gameObject.SetActive(true);
		Assert.Equal("Continue or delete this save data?", text(menu, "text"));

		// The auto event plays the slide and then the delete, in array order.
		EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.startAutoEvent(new[] { slide.gameObject, delete.gameObject }));
		// The slide adds its iTween at once; by the time the window opens it is gone, so the slide
		// finished before the delete ran.
		Assert.NotNull(used.GetComponentInChildren<iTween>());
		Assert.True(Host.RunUntil(() => window.gameObject.activeSelf));
		Assert.Null(used.GetComponentInChildren<iTween>());
		Assert.False(mediator_.isUseSlot(0));
		Assert.Equal("Start a new game", text(used, "newgame_text"));
		Assert.Equal("The save data was deleted.", text(window, "text"));
		// The window sits at y 300 while open and returns to 0 after it closes.
		Assert.Equal(300f, window.transform.position.y);
		// The chain is still playing five frames later because the delete waits for the window to
		// close.
		Host.RunFrames(5);
		Assert.True(EventPlayer.Instance.isPlaying());
		// select_menu_04 follows slot 0's use flag frame by frame: disabled while the slot is
		// unused, normal one frame after it is marked used again.
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, menu.transform.FindChild("select_menu_04").GetComponent<UIButton>().controlState);
		mediator_.saveSlotUseFlg(0);
		Host.RunFrames(1);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, menu.transform.FindChild("select_menu_04").GetComponent<UIButton>().controlState);

		// OK closes the window, which lets the event chain finish.
		window.transform.FindChild("ok").GetComponent<UIButton>().Tap();
		Assert.True(Host.RunUntil(() => !EventPlayer.Instance.isPlaying()));
		Assert.False(window.gameObject.activeSelf);
		Assert.Equal(0f, window.transform.position.y);
	}

	/// <summary>
	/// The name pads the ID plus one to three digits, e.g. ID 0 gives "mystery001". terms lists the
	/// cases the card depends on. Each call spawns a new card, so it reads the current save state.
	/// </summary>
	static MysterySetting card(int mysteryID, params int[] terms)
	{
		MysterySetting card = Boot.Spawn<MysterySetting>("mystery" + (mysteryID + 1).ToString("D3"), c => {
			c.TermsClearMysters = terms;
			c.Resource = c.gameObject.AddComponent<MessageResourceSetter>();
			foreach (string name in new[] { "title", "file", "number03", "client_name", "client" }) {
				add<SpriteText>(c, name);
			}
			foreach (string name in new[] { "situation2", "situation3", "new_case", "lock", "rank_c", "rank_b", "rank_a", "rank_aa" }) {
				add<Animation>(c, name);
			}
		});
		Assert.True(Host.RunUntil(card.isFinishSetup));
		return card;
	}

	static bool shown(Component parent, string child)
	{
		return parent.transform.FindChild(child).gameObject.activeSelf;
	}

	[Fact]
	public void CaseCardsAppearWhenPlayableAndTheirTermsAreClearedAndStartTheChosenCase()
	{
		// Before any purchase, only the free card appears, and it shows as new.
		MysterySetting free = card(Boot.FreeMysteryID);
		MysterySetting paid = card(Boot.PaidMysteryID, Boot.FreeMysteryID);
		Assert.Equal("Case 1", text(free, "title"));
		Assert.Equal("Client", text(free, "client"));
		Assert.True(free.isAppear() && free.isNewAppear() && shown(free, "new_case"));
		Assert.False(paid.isAppear());

		// After buyMystery(0) a freshly built paid card appears but stays locked while its term,
		// the free case, is uncleared.
		mediator_.buyMystery(0);
		paid = card(Boot.PaidMysteryID, Boot.FreeMysteryID);
		Assert.True(paid.isAppear() && paid.isLock() && shown(paid, "lock"));

		// Clearing and playing the free case in slot 0 unlocks the paid card, which also writes
		// IsUnLock into its env data. The rebuilt free card then shows both situations and drops
		// new_case.
		SaveMysteryEnvData freeEnv = mediator_.getMysteryEnvData(Boot.FreeMysteryID, 0);
		freeEnv.setClearFlg(true);
		freeEnv.setPlayingFlg(true);
		paid = card(Boot.PaidMysteryID, Boot.FreeMysteryID);
		Assert.False(paid.isLock() || shown(paid, "lock"));
		Assert.True(paid.isNewAppear() && mediator_.getMysteryEnvData(Boot.PaidMysteryID, 0).IsUnLock);
		free = card(Boot.FreeMysteryID);
		Assert.True(shown(free, "situation2") && shown(free, "situation3"));
		Assert.False(shown(free, "new_case"));

		// RankIn shows rank_a after one frame; RankOut hides it again once it has played.
		free.StartCoroutine(free.playRankAnimation(MysterySetting.eAnime.RankIn, eRank.A));
		Host.RunFrames(1);
		Assert.True(shown(free, "rank_a"));
		free.StartCoroutine(free.playRankAnimation(MysterySetting.eAnime.RankOut, eRank.A));
		Assert.True(Host.RunUntil(() => !shown(free, "rank_a")));
		free.StartCoroutine(free.playClearAnimation());
		Assert.True(free.isPlayingClearAnime());

		// select_menu_02 carries EventMysteryStart, so tapping it starts the selected case.
		SelectMenuSetting menu = Boot.Spawn<SelectMenuSetting>("select_menu", m => {
			button(m, "select_menu_02").gameObject.AddComponent<EventMysteryStart>();
			button(m, "select_menu_03");
			button(m, "select_menu_04");
		});
		Assert.True(Host.RunUntil(menu.isFinishSetup));
		menu.setSelectMystery(paid);
		// The toggle re-runs the menu's enable handling after the paid card is selected.
		menu.gameObject.SetActive(false);
		menu.gameObject.SetActive(true);
		Host.RunFrames(1);
		// select_menu_03 follows the selected card: disabled for the paid card, and normal one
		// frame after the free card is selected.
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, menu.transform.FindChild("select_menu_03").GetComponent<UIButton>().controlState);
		menu.setSelectMystery(free);
		Host.RunFrames(1);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, menu.transform.FindChild("select_menu_03").GetComponent<UIButton>().controlState);
		tap(menu.transform.FindChild("select_menu_02").GetComponent<UIButton>());
		Assert.Equal(Boot.PaidMysteryID, mediator_.getCurrentSelectMysteryID());
	}

	static FlagParam flag(int id)
	{
		return new FlagParam { FlagID = id };
	}

	[Fact]
	public void QuestionsFollowTheirTermsAndTheMarkerShowsTheSavedQuestion()
	{
		// q01 needs flag 1 to appear, flags 2 and 9 to level up and flags 9 and 3 to unlock. Flags
		// 1, 2 and 3 are set and 9 is left clear.
		SaveMysteryData data = SaveTests.SetupMystery(mediator_);
		Boot.Spawn<TermsChecker>("main001_terms_checker", t => t.Questions = new[] {
			new TermsChecker.QuestionTerms { Name = "q01", AppearTerms = new[] { flag(1) }, LvUpTerms = new[] { flag(2), flag(9) }, UnLockTerms = new[] { flag(9), flag(3) } },
			new TermsChecker.QuestionTerms { Name = "q02", AppearTerms = new[] { flag(8) }, LvUpTerms = new FlagParam[0], UnLockTerms = new FlagParam[0] },
		});
		data.setFlag(1, true);
		data.setFlag(2, true);
		data.setFlag(3, true);
		// q02 is forced to appear, but its term flag 8 is clear, so the update below turns it back
		// off and locks it.
		data.getQuestionData("q02").setAppear(true);
		GameObject update = Boot.Spawn<QuestionSaveDataUpdate>("question_update").gameObject;
		// `!update` uses Unity's object truthiness: the update object counts as done once it has
		// been destroyed.
		Assert.True(Host.RunUntil(() => !update));
		SaveQuestionData q01 = data.getQuestionData("q01");
		Assert.True(q01.isAppear() && !q01.isLock());
		Assert.Equal(1, q01.getLevel());
		Assert.False(data.getQuestionData("q02").isAppear());
		Assert.True(data.getQuestionData("q02").isLock());

		// The rename lets the marker spawned as "ques_01" find its saved question.
		data.Questions[0].Name = "ques_01";
		// The font resource is set up before the marker, which writes its texts during setup.
		Boot.Spawn<MessageResourceSetter>("main_font", r => r.FontMaterial = new Material()).setResource();
		QuestionSetting marker = Boot.Spawn<QuestionSetting>("ques_01", q => {
			Animation mystery = add<Animation>(q, "mystery");
			add<Animation>(mystery, "clear_null");
			add<Animation>(q, "arrow");
			add<Animation>(q, "touch");
			add<SpriteText>(q, "mystery_text");
			add<SpriteText>(q, "clear_text");
		});
		Assert.True(Host.RunUntil(marker.isFinishSetup));
		Assert.Equal("Question 1, level 1", text(marker, "mystery_text"));
		Assert.Equal("Question 1, level 1 cleared", text(marker, "clear_text"));
		Assert.True(shown(marker, "mystery") && shown(marker, "mystery/clear_null"));
		// One more frame starts the Touch animation.
		Host.RunFrames(1);
		Assert.True(marker.isPlayingAnimation(QuestionSetting.AnimeType.Touch));
	}

	// A film of items - 2 usable items between its left and right arrows; returns the film.
	static OperateFilm film(int items, out DrawNumberFraction counter, out UIButton leftButton, out UIButton rightButton)
	{
		UIScrollList list = Boot.Spawn<UIScrollList>("list", l => {
			l.sceneItems = new GameObject[items];
			for (int i = 0; i < items; i++) {
				l.sceneItems[i] = add<UIListItemContainer>(l, "film_0" + i).gameObject;
			}
		});
		OperateFilm film = Boot.Spawn<OperateFilm>("film", f => { f.List = list; add<SpriteText>(f, "caption"); });
		DrawNumberFraction number = counter = Boot.Spawn<DrawNumberFraction>("counter", d => d.gameObject.AddComponent<SpriteText>());
		// Right is spawned before left exists, so its LinkObj is set afterwards. The two arrows
		// link to each other so that one can re-enable the other.
		ECBScroll left = null;
		ECBScroll right = Boot.Spawn<ECBScroll>("right", e => { e.Button = ECBScroll.eButton.Right; e.TargetList = film.gameObject; e.CurrentNumberText = number; });
		left = Boot.Spawn<ECBScroll>("left", e => { e.TargetList = film.gameObject; e.LinkObj = right.gameObject; e.CurrentNumberText = number; });
		right.LinkObj = left.gameObject;
		leftButton = left.gameObject.AddComponent<UIButton>();
		rightButton = right.gameObject.AddComponent<UIButton>();
		leftButton.SetValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
		rightButton.SetValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
		// Both arrows must finish setup before their button states mean anything.
		Assert.True(Host.RunUntil(() => left.isFinishSetup() && right.isFinishSetup()));
		return film;
	}

	[Fact]
	public void TheFilmArrowsStepTheCaptionAndTheCounterAndStopAtTheEnds()
	{
		DrawNumberFraction counter;
		UIButton leftButton, rightButton;
		// 5 items give 3 positions, so the counter starts at "1/3" with the left arrow disabled.
		OperateFilm film = ScreenTests.film(5, out counter, out leftButton, out rightButton);
		Assert.Equal("Film 1", text(film, "caption"));
		Assert.Equal("1/3", counter.GetComponent<SpriteText>().Text);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, leftButton.controlState);

		tap(rightButton);
		Assert.Equal("Film 2", text(film, "caption"));
		// The caption is the film's only SpriteText child; its alpha is back to 1 after the step.
		Assert.Equal(1f, film.GetComponentInChildren<SpriteText>().color.a);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, leftButton.controlState);
		// A second step right reaches "3/3", which disables the right arrow.
		tap(rightButton);
		Assert.Equal("3/3", counter.GetComponent<SpriteText>().Text);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, rightButton.controlState);
		tap(leftButton);
		Assert.Equal("Film 2", text(film, "caption"));
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, rightButton.controlState);

		// With two items each step reaches one end and leaves the other.
		ScreenTests.film(4, out counter, out leftButton, out rightButton);
		tap(rightButton);
		Assert.Equal(new[] { UIButton.CONTROL_STATE.NORMAL, UIButton.CONTROL_STATE.DISABLED }, new[] { leftButton.controlState, rightButton.controlState });
		tap(leftButton);
		Assert.Equal(new[] { UIButton.CONTROL_STATE.DISABLED, UIButton.CONTROL_STATE.NORMAL }, new[] { leftButton.controlState, rightButton.controlState });
	}

	[Fact]
	public void TheEvaluationPicksItsTalkFromTheCollectRateAndTheRankIsSaved()
	{
		SaveMysteryData data = SaveTests.SetupMystery(mediator_);
		// 19 collected out of 20 answers is 95%, which selects CollectPercent95_EventCode.
		data.setCollectNum(19);
		data.setAnswerNum(20);
		// One owned card out of MaxCardNum 2 gives "1/2 suspects".
		data.getCardData("m001_card01").setOwning(true);
		GameObject rank = new GameObject("rank_a");
		rank.AddComponent<Animation>();
		GameObject comment = new GameObject("comment_a");
		comment.AddComponent<Animation>();
		EventEvaluationRank rankEvent = Boot.Spawn<EventEvaluationRank>("rank_event", e => {
			// Every rank other than A shares one object, so only the A objects show a real result.
			e.RankAA_Obj = e.RankB_Obj = e.RankC_Obj = e.RankAA_CommentObj = e.RankB_CommentObj = e.RankC_CommentObj = new GameObject("other");
			e.RankA_Obj = rank;
			e.RankA_CommentObj = comment;
		});
		// All four stamps are one object, so RankC_Obj.activeSelf checks whichever stamp was
		// shown.
		EvaluationRankObj rankObj = Boot.Spawn<EvaluationRankObj>("rank_obj", r => r.RankS_Obj = r.RankA_Obj = r.RankB_Obj = r.RankC_Obj = new GameObject("stamp"));
		// The object's name matches the event code the judge picks. It plays the rank event and
		// then the stamp display.
		Boot.Spawn<EventAutoPlay>("ev001_eva_s_02", e => e.AutoEvents = new[] {
			rankEvent.gameObject, Boot.Spawn<EventShowForcusObj>("show", s => s.RankObjs = rankObj).gameObject });
		EvaluationSetting setting = Boot.Spawn<EvaluationSetting>("evaluation_setting", s => {
			s.CollectAnswerPercentText = add<SpriteText>(s, "percent").gameObject.AddComponent<ColorMessageDraw>();
			s.SearchNumText = add<SpriteText>(s, "search").gameObject.AddComponent<ColorMessageDraw>();
			s.FirstImpressionText = add<SpriteText>(s, "impression").gameObject.AddComponent<ColorMessageDraw>();
			s.RankEvent = add<CallTalkEvent>(s, "talk");
		});
		Boot.Spawn<EvaluationJudgeSetting>("Judge001", j => {
			j.MaxCardNum = 2;
			// MainStartCache objects resolve the setting and the rank event by name.
			j.EvaluationSettingObj = j.gameObject.AddComponent<MainStartCache>();
			j.EvaluationSettingObj.CacheObjName = "evaluation_setting";
			j.RankEventObj = new GameObject("rank_cache").AddComponent<MainStartCache>();
			j.RankEventObj.CacheObjName = "rank_event";
			j.Events = new[] { new EvaluationEventCodes { CollectPercent95_EventCode = "ev001_eva_s_02" }, new EvaluationEventCodes() };
		});
		// The judge's run counts as finished once the mediator no longer reports a current
		// mystery.
		Assert.True(Host.RunUntil(() => mediator_.getCurrentMysteryData() == null));
		Assert.Contains("95", text(setting, "percent"));
		Assert.Equal("[#000000]1/2 suspects", text(setting, "search"));
		Assert.Equal("A bad first impression", text(setting, "impression"));
		Assert.Equal("ev001_eva_s_02", setting.RankEvent.EventCode);

		// Playing the talk event runs the ev001_eva_s_02 chain, which saves rank A into the
		// current env data.
		EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.callPlayEvent(null, setting.RankEvent));
		Assert.True(Host.RunUntil(() => !EventPlayer.Instance.isPlaying()));
		Assert.Equal(eRank.A, mediator_.getCurrentMysteryEnvData().Rank);
		Assert.True(rank.activeSelf && comment.activeSelf);
		Assert.True(rankObj.RankC_Obj.activeSelf);
	}

	[Fact]
	public void TheCreditsPageThroughTheMusicAndThenChangeScene()
	{
		// Host builds the scene object registered under "title_JPN" when that level is loaded.
		Host.Levels["title_JPN"] = () => new GameObject("title");
		// 9 seconds of music over 3 pages gives 3 seconds a page, hence the 2.9 to 3.2 range
		// below.
		CommonSndPlayer.Instance.BGMClips[0].length = 9f;
		GameObject pages = new GameObject("pages");
		for (int i = 1; i <= 3; i++) {
			new GameObject("page" + i).transform.parent = pages.transform;
		}
		EventChangeScene change = Boot.Spawn<EventChangeScene>("to_title", e => { e.NextScene = eSceneSetter.Title; e.SE.isPlaySE = true; });
		button(change, "unused");
		change.gameObject.AddComponent<UIButton>();
		EventChangePage prev = Boot.Spawn<EventChangePage>("prev", e => { e.ButtonType = EventChangePage.eBtnType.Prev; e.gameObject.AddComponent<UIButton>(); });
		Boot.Spawn<CreditSetting>("credit", c => { c.Pages = pages; c.ChangeScene = change; c.gameObject.AddComponent<CreditScene>(); });
		Host.RunFrames(1);
		// On the first page the prev button starts disabled.
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, prev.GetComponent<UIButton>().controlState);
		Assert.True(Host.RunUntil(() => GameObject.Find("page2") != null));
		float turned = Time.time;
		Assert.False(GameObject.Find("page1"));
		Assert.True(Host.RunUntil(() => GameObject.Find("page3") != null));
		Assert.InRange(Time.time - turned, 2.9f, 3.2f);
		// After the last page the credits load the title scene, and the change-scene event's sound
		// flag is cleared by then.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "title_JPN"));
		Assert.False(change.SE.isPlaySE);
	}

	static EndWindow endWindow()
	{
		return Boot.Spawn<EndWindow>("end_window", w => {
			GameObject window = add<Transform>(w, "window").gameObject;
			foreach (string name in new[] { "yes", "no" }) {
				add<UIButton>(window.transform, name).gameObject.AddComponent<EventAutoPlayStack>();
			}
			add<SpriteText>(window.transform, "text");
			add<Transform>(window.transform, "belt");
		});
	}

	[Fact]
	public void EscapeOpensTheQuitDialogNoClosesItAndYesQuits()
	{
		EndWindow window = endWindow();
		Host.RunFrames(2);
		Assert.False(window.isEndWindowOpen());
		// Escape opens the dialog and pauses time; No closes it, restores the time scale and
		// doesn't quit.
		Input.PressKey(KeyCode.Escape);
		Host.RunFrames(1);
		Assert.True(window.isEndWindowOpen());
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Quit the game?", text(window, "window/text"));
		window.transform.FindChild("window/no").GetComponent<UIButton>().Tap();
		Assert.False(window.isEndWindowOpen());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Application.QuitRequested);

		// Escape is ignored while the block icon is up and opens the dialog again once the block
		// is lifted.
		BlockAllIcon.Instance.block(true);
		BlockAllIcon.Instance.transform.localPosition = new Vector3(0f, 0f, -300f);
		Input.PressKey(KeyCode.Escape);
		Host.RunFrames(1);
		Assert.False(window.isEndWindowOpen());
		BlockAllIcon.Instance.block(false);
		Input.PressKey(KeyCode.Escape);
		Host.RunFrames(1);
		window.transform.FindChild("window/yes").GetComponent<UIButton>().Tap();
		Assert.True(Application.QuitRequested);
	}

	[Fact]
	public void DraggingOrTappingTheVolumeSliderSetsAndSavesTheVolume()
	{
		// The layer is registered before the slider is put on it and removed at the end so other
		// tests don't see it.
		LayerMask.Layers.Add("2D");
		Boot.Spawn<UIManager>("UIManager");
		// An orthographic size of half the screen height maps one pixel to one world unit. With
		// the camera at the origin, the slider's 200-wide collider spans x from -100 to 100.
		Boot.Spawn<Camera>("OrthoCamera", c => { c.orthographicSize = Screen.height / 2f; c.transform.position = new Vector3(0f, 0f, -10f); });
		SliderVolume slider = Boot.Spawn<SliderVolume>("bgm_slider", s => {
			s.AudioType = eAudio.BGM;
			s.gameObject.layer = LayerMask.NameToLayer("2D");
			s.gameObject.AddComponent<UISlider>();
			s.gameObject.AddComponent<BoxCollider>().size = new Vector3(200f, 20f, 1f);
		});
		Host.RunFrames(2);
		UISlider bar = slider.GetComponent<UISlider>();
		Assert.Equal(1f, bar.Value);

		// Setting Value directly saves it to prefs one frame later; a mouse release then shows the
		// save icon.
		bar.Value = 0.25f;
		Host.RunFrames(1);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat(SaveDataStrings.BGMVoluemString, 0f));
		Input.ReleaseMouse(new Vector3(0f, 0f, 0f));
		Host.RunFrames(1);
		Assert.True(SaveIcon.Instance.IsShow());

		// 50 pixels right of the screen centre is world x 50, which is (50 + 100) / 200 = 0.75
		// along the bar.
		Vector3 point = new Vector3(Screen.width / 2f + 50f, Screen.height / 2f, 0f);
		Input.PressMouse(point);
		Host.RunFrames(1);
		Input.ReleaseMouse(point);
		Host.RunFrames(1);
		Assert.Equal(0.75f, bar.Value);
		Assert.Equal(0.75f, mediator_.getSystemData().Option.BGMVolume);
		Assert.Equal(0.75f, PlayerPrefs.GetFloat(SaveDataStrings.BGMVoluemString, 0f));
		LayerMask.Layers.Remove("2D");
	}
}
