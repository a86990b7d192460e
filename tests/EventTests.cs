/*
 * Tests event items by spawning their objects, linking them as a scene would, and handing them to
 * EventPlayer's auto-event coroutine. The shared play helper starts that coroutine and advances
 * frames until the player goes idle. Each test then checks the side effects: URLs recorded in
 * Application.OpenedURLs, stack counts, save data, PlayerPrefs keys, fade alpha, button states and
 * loaded levels. Most events under test open a URL as their visible result, so a run's order of
 * outcomes can be read straight from that list.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Event items built as a scene holds them and played by EventPlayer in the frame loop.
public class EventTests
{
	/// <summary>
	/// Booted save mediator. Tests use it to preset or read save data around the events they play.
	/// </summary>
	SaveDataMediator mediator_;

	public EventTests()
	{
		// Prefs, main state and fade colour are reset before booting so that each test starts with
		// no saved data and a fully transparent fade.
		PlayerPrefs.DeleteAll();
		MainStateMng.resetState();
		Fade.setColor(new Color(0f, 0f, 0f, 0f));
		mediator_ = Boot.Start();
	}

	/// <summary>
	/// Spawns an object whose only event records address as an opened URL, and returns that object
	/// so it can be placed in an event list.
	/// </summary>
	static GameObject url(string address)
	{
		return Boot.Spawn<EventOpenURL>(address, e => e.URL = address).gameObject;
	}

	static void play(params GameObject[] events)
	{
		// Runs one frame before starting so that newly spawned objects have woken. The assertion
		// then fails the test if the player is still busy when Host.RunUntil gives up.
		Host.RunFrames(1);
		EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.startAutoEvent(events));
		Assert.True(Host.RunUntil(() => !EventPlayer.Instance.isPlaying()));
	}

	[Fact]
	public void PushedListsPlayNewestFirstAndPoppedListsNotAtAll()
	{
		// AllPopPlay makes the stack play every entry it holds when it is played, removing each
		// one.
		EventAutoPlayStack stack = Boot.Spawn<EventAutoPlayStack>("stack", s => s.PlayType = EventAutoPlayStack.ePlayType.AllPopPlay);
		GameObject[] pushes = new GameObject[3];
		for (int i = 0; i < pushes.Length; i++) {
			EventAutoPlay list = Boot.Spawn<EventAutoPlay>("list" + i, e => e.AutoEvents = new GameObject[] { url("list" + i) });
			pushes[i] = Boot.Spawn<EventPush>("push" + i, e => { e.StackObj = stack.gameObject; e.PushEvents = list.gameObject; }).gameObject;
		}
		// Popping one entry drops the newest push, list2, before the stack itself is played.
		EventAutoEventsPop pop = Boot.Spawn<EventAutoEventsPop>("pop", e => { e.StackObj = stack.gameObject; e.PopCount = 1; });

		play(pushes[0], pushes[1], pushes[2], pop.gameObject, stack.gameObject);
		// Trace: pushes leave list0, list1, list2 on the stack. The pop removes list2, and
		// AllPopPlay then plays list1 and list0, newest first, leaving the stack empty.
		Assert.Equal(new List<string> { "list1", "list0" }, Application.OpenedURLs);
		Assert.Equal(0, stack.Count());

		// OnePopPlay takes only the newest entry. After pushing list0 and list1, list1 plays and
		// list0 stays behind, so one entry remains.
		stack.PlayType = EventAutoPlayStack.ePlayType.OnePopPlay;
		Application.OpenedURLs.Clear();
		play(pushes[0], pushes[1], stack.gameObject);
		Assert.Equal(new List<string> { "list1" }, Application.OpenedURLs);
		Assert.Equal(1, stack.Count());
	}

	[Fact]
	public void APopUsesTheCachedStackWhenAsked()
	{
		EventAutoPlayStack stack = Boot.Spawn<EventAutoPlayStack>("main_stack");
		// One empty entry, so the stack has something for the first pop to remove.
		stack.pushEvents(new GameObject[0]);
		MainStartCache cache = Boot.Spawn<MainStartCache>("stack_cache", c => c.CacheObjName = "main_stack");
		// With UseCache, StackObj points at a MainStartCache that names the stack object instead
		// of at the stack itself. PopCount 2 asks for one pop more than the stack holds.
		EventAutoEventsPop pop = Boot.Spawn<EventAutoEventsPop>("pop", e => { e.StackObj = cache.gameObject; e.UseCache = true; e.PopCount = 2; });
		play(pop.gameObject);
		Assert.Equal(0, stack.Count());
		// The second pop finds the stack empty and logs this warning rather than failing.
		Assert.Contains("Warning: StackEvents Count 0 ! NOT POP!", UnityEngine.Debug.Lines);
	}

	[Fact]
	public void ATappedButtonPlaysTheEventOnItsObjectAndOpensItsURL()
	{
		UIButton button = url("http://localhost/support").AddComponent<UIButton>();
		// The tap delegate hands the button's object to EventPlayer, which plays the EventOpenURL
		// component on that same object.
		button.SetValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
		Host.RunFrames(1);
		button.Tap();
		// The player counts as playing as soon as the tap returns, before any frame runs, with
		// exactly one event queued.
		Assert.True(EventPlayer.Instance.isPlaying());
		Assert.Equal(1, EventPlayer.Instance.getPlayEventNum());
		Assert.True(Host.RunUntil(() => !EventPlayer.Instance.isPlaying()));
		Assert.Equal(new List<string> { "http://localhost/support" }, Application.OpenedURLs);

		button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		button.Tap();
		// A disabled button's tap starts nothing, and neither does callPlayEvent given null, so
		// the URL list still holds the single earlier entry.
		EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.callPlayEvent(null, null));
		Assert.False(EventPlayer.Instance.isPlaying());
		Assert.Single(Application.OpenedURLs);
	}

	[Fact]
	public void BranchesPlayTheEventOfTheirOutcome()
	{
		// Only Boot.FreeMysteryID gets appear data in slot 0. Mystery 9 is used below as an ID
		// with no env data.
		mediator_.getMysteryEnvData(Boot.FreeMysteryID, 0).setAppearFlg(true);
		EventEnvDataCheck appeared = Boot.Spawn<EventEnvDataCheck>("appeared", e => {
			e.MysteryID = Boot.FreeMysteryID;
			e.IsAppear = true;
			e.SuccessEvent = url("appeared").GetComponent<EventItemBase>();
			e.FailureEvent = url("not appeared").GetComponent<EventItemBase>();
		});
		EventEnvDataCheck unknown = Boot.Spawn<EventEnvDataCheck>("unknown", e => {
			e.MysteryID = 9;
			e.FailureEvent = url("no data").GetComponent<EventItemBase>();
		});
		// Neither outcome event is set here, so its failing check for mystery 9 plays nothing and
		// adds no URL.
		EventEnvDataCheck onlySuccess = Boot.Spawn<EventEnvDataCheck>("only success", e => e.MysteryID = 9);
		EventArriveQuestionFlagCheck arrived = Boot.Spawn<EventArriveQuestionFlagCheck>("arrived", e => {
			e.IsArriveQuestion = true;
			e.SuccessEvent = url("arrived").GetComponent<EventItemBase>();
			e.FailureEvent = url("not arrived").GetComponent<EventItemBase>();
		});
		play(appeared.gameObject, unknown.gameObject, onlySuccess.gameObject, arrived.gameObject);
		// appeared matches, so it takes its success branch. Both checks on mystery 9 fail for lack
		// of data, and only unknown has an event for that. arrived expects the flag set while it
		// is still clear, so it fails too.
		Assert.Equal(new List<string> { "appeared", "no data", "not arrived" }, Application.OpenedURLs);

		// A check that wakes before the save data reads it when played.
		Host.Reset();
		// early leaves IsArriveQuestion unset while the flag is set below, and its failure event
		// is the one that plays.
		EventArriveQuestionFlagCheck early = Boot.Spawn<EventArriveQuestionFlagCheck>("early", e => e.FailureEvent = url("not arrived early").GetComponent<EventItemBase>());
		Boot.CreateBootObjects();
		// Waits for the freshly created boot objects to finish loading save data before changing
		// that data.
		Assert.True(Host.RunUntil(() => SaveDataMediator.Instance != null && SaveDataMediator.Instance.isEndSetup()));
		SaveDataMediator.Instance.getCurrentMysteryEnvData().setArriveQuestionFlg(true);
		play(early.gameObject);
		Assert.Equal(new List<string> { "not arrived early" }, Application.OpenedURLs);
	}

	[Fact]
	public void SaveEventsChangeTheSavedDataOfTheCurrentMystery()
	{
		SaveMysteryData data = SaveTests.SetupMystery(mediator_);
		SaveMysteryEnvData env = mediator_.getCurrentMysteryEnvData();
		EventChangeSaveMysteryData clear = Boot.Spawn<EventChangeSaveMysteryData>("clear", e => {
			// One event sets the clear flags, clears the playing flag, adds a break and applies
			// the advice setting.
			e.SetClear = e.IsClear = e.SetPlaying = e.AddBreakNum = e.Pro2GetAdvice = true;
		});
		play(clear.gameObject);
		Assert.True(env.IsClear && env.IsNewClear && !env.IsPlaying);
		Assert.Equal(1, data.BreakNum);
		// Playing once gives one break and a DetectiveMinus of 5.
		Assert.Equal(5, data.DetectiveMinus);
		env.setNewClearFlg(false);
		// Playing again on an already cleared mystery leaves IsNewClear off; it is only raised on
		// a first clear. This second play also adds a second break.
		play(clear.gameObject);
		Assert.False(env.IsNewClear);

		data.setFlag(7, true);
		play(Boot.Spawn<EventForceSave>("force save").gameObject);
		// Flag 7 is stored as the single bit 1 << 7 once the force save writes the flag data.
		Assert.Equal(1 << 7, PlayerPrefs.GetInt("F000000000"));
		// The break count from the two plays above, 2, sits in the low bits of this key, the same
		// field the save tests pack BreakNum into.
		Assert.Equal(2, PlayerPrefs.GetInt("EMD2000000"));

		// The reset event leaves the mediator with no current mystery data.
		play(Boot.Spawn<EventResetSaveMysteryDataSetter>("reset").gameObject);
		Assert.Null(mediator_.getCurrentMysteryData());
	}

	[Fact]
	public void ANewSlotStartsWithBoughtMysteriesAndFirstBootAndUpdateEventsPlayOnce()
	{
		mediator_.buyMystery(0);
		mediator_.deleteSlot(0);
		// Slot 0 was bought into and then deleted. Creating it again marks it used and makes the
		// bought mystery appear in it.
		play(Boot.Spawn<EventCreateSaveSlot>("create").gameObject);
		Assert.True(mediator_.isUseSlot(0));
		Assert.True(mediator_.getMysteryEnvData(Boot.PaidMysteryID, 0).IsAppear);

		GameObject firstBoot = Boot.Spawn<EventPlayFirstBoot>("first boot", e => e.FirstBootEvents = new GameObject[] { url("first boot") }).gameObject;
		GameObject update = Boot.Spawn<EventPlayVU>("update", e => e.VUEvents = new GameObject[] { url("update") }).gameObject;
		// Each event is listed twice, yet each URL is recorded once: the first-boot and update
		// lists play only the first time.
		play(firstBoot, update, firstBoot, update);
		Assert.Equal(new List<string> { "first boot", "update" }, Application.OpenedURLs);

		// After a new boot on the same prefs, a fresh first-boot event plays nothing.
		Boot.Start();
		firstBoot = Boot.Spawn<EventPlayFirstBoot>("first boot", e => e.FirstBootEvents = new GameObject[] { url("first boot") }).gameObject;
		play(firstBoot);
		Assert.Empty(Application.OpenedURLs);
		// The block icon's reference count returns to zero once the events are done.
		Assert.Equal("0", BlockAllIcon.Instance.getRefCnt());
	}

	[Fact]
	public void ASceneChangeFadesOutStopsTheMusicAndLoadsTheLevelKeepingPersistentObjects()
	{
		// Registers a level builder, so loading credit_JPN creates an object named credits.
		Host.Levels["credit_JPN"] = () => new GameObject("credits");
		GameObject title = new GameObject("title");
		CommonSndPlayer.Instance.playBGMDefault((eBGM)0);
		SideBanner.Instance.setActive(false);
		EventChangeScene change = Boot.Spawn<EventChangeScene>("change", e => { e.NextScene = eSceneSetter.Credit; e.isStopBGM = true; });
		play(change.gameObject);
		Assert.True(EventPlayer.Instance.isReserveNextScene());
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "credit_JPN"));
		Assert.NotNull(GameObject.Find("credits"));
		// The old scene's object is destroyed by the load, while the boot singletons checked next
		// survive it.
		Assert.False(title);
		Assert.True(SaveDataMediator.Instance && EventPlayer.Instance && SaveIcon.Instance);
		// Fade is left fully opaque after the change, the BGM is stopped because isStopBGM was
		// set, and the side banner is active again.
		Assert.Equal(1f, Fade.getColor().a);
		Assert.False(CommonSndPlayer.Instance.isPlaying(eAudio.BGM));
		Assert.True(SideBanner.Instance.gameObject.activeSelf);
		Host.RunFrames(1);
		// The reserved-scene flag clears one frame after the load.
		Assert.False(EventPlayer.Instance.isReserveNextScene());
	}

	[Fact]
	public void ButtonEventsSwapWhichGroupIsUsable()
	{
		Boot.Spawn<Mask>("mask");
		UIButton hidden = Boot.Spawn<UIButton>("menu_button");
		UIButton next = Boot.Spawn<UIButton>("next_button");
		next.gameObject.SetActive(false);
		next.controlIsEnabled = false;
		EventChangeButton change = Boot.Spawn<EventChangeButton>("change", e => {
			e.HideObj = hidden.gameObject;
			e.NextObj = next.gameObject;
			e.IsFade = true;
			e.MaskSet = MaskParam.eSettingType.On;
			e.StartBGM = (eBGM)0;
		});
		// Afterwards NextObj is shown and enabled and HideObj is hidden and disabled. The fade has
		// returned to transparent, the start BGM is playing and the mask has finished fading.
		play(change.gameObject);
		Assert.True(next.gameObject.activeSelf && next.controlIsEnabled);
		Assert.False(hidden.gameObject.activeSelf || hidden.controlIsEnabled);
		Assert.Equal(0f, Fade.getColor().a);
		Assert.True(CommonSndPlayer.Instance.isPlaying(eAudio.BGM));
		Assert.False(Mask.Instance.isFading());

		EventChangeCtrlState state = Boot.Spawn<EventChangeCtrlState>("state", e => {
			e.DisableBtns = new GameObject[] { next.gameObject };
			// The cache-use arrays are empty, so no button is looked up through a cache.
			e.UseCacheDisableBtns = new bool[0];
			e.UseCacheEnableBtns = new bool[0];
		});
		EventChangeButtons swap = Boot.Spawn<EventChangeButtons>("swap", e => {
			e.HideObjs = new GameObject[] { next.gameObject };
			e.ShowObjs = new GameObject[] { hidden.gameObject };
		});
		// The state event disables next before the swap hides it and shows and enables hidden
		// again.
		play(state.gameObject, swap.gameObject);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, next.controlState);
		Assert.False(next.gameObject.activeSelf);
		Assert.True(hidden.gameObject.activeSelf && hidden.controlIsEnabled);

		EventTitleButton titleIcon = next.gameObject.AddComponent<EventTitleButton>();
		// The title-state event reaches its button through MainSetting.TitleIcon, so the button
		// only changes if that reference is set.
		Boot.Spawn<MainSetting>("main_setting", m => m.TitleIcon = titleIcon);
		play(Boot.Spawn<EventChangeStateTitleButton>("title state", e => e.State = UIButton.CONTROL_STATE.NORMAL).gameObject);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, next.controlState);
	}

	[Fact]
	public void AFlashGoesUpAndBackDownOverItsTimes()
	{
		EventFlash flash = Boot.Spawn<EventFlash>("flash", e => e.Flashs = new FlashConfig[] { new FlashConfig { color = new Color(1f, 0f, 0f) } });
		float start = Time.time;
		play(flash.gameObject);
		// Time.time over the whole play must land between 1.2 and 1.4 seconds for one flash config
		// with only its colour set.
		Assert.InRange(Time.time - start, 1.2f, 1.4f);
	}

	[Fact]
	public void ABackgroundChangeSwapsTheMaterialBehindAFadeAndRendersTheBackdropAgain()
	{
		Camera ortho = Boot.Spawn<Camera>("OrthoCamera");
		GameObject plane = new GameObject("plane");
		RenderBG render = Boot.Spawn<RenderBG>("render_bg", r => {
			r.perspectiveCamera = new GameObject("pers").AddComponent<Camera>();
			r.OrthoCamera = new GameObject("ortho").AddComponent<Camera>();
			r.RenderPlane = plane;
			r.Layers = new RenderLayer[] { new RenderLayer { LayerType = RenderLayer.eLayer.TalkEvent, LayersPosZ = -100f } };
		});
		Renderer target = new GameObject("bg").AddComponent<Renderer>();
		Material bg = new Material();
		EventChangeBG change = Boot.Spawn<EventChangeBG>("change_bg", e => { e.Target = target.gameObject; e.BG = bg; });
		Host.RunFrames(1);
		// The backdrop is already showing before the change, and the block icon is moved so the
		// test can see whether it gets repositioned.
		render.showBG(ortho, null);
		BlockAllIcon.Instance.transform.position = new Vector3(5f, 0f, 0f);

		play(change.gameObject);
		Assert.Same(bg, target.material);
		Assert.True(render.isShow());
		// After the change the new material is on Target and the backdrop is shown again. The
		// plane sits at the TalkEvent layer's z of -100, the fade has cleared and the block icon
		// is released.
		Assert.Equal(-100f, plane.transform.position.z);
		Assert.Equal(0f, Fade.getColor().a);
		Assert.False(BlockAllIcon.Instance.isBlocked());
		// The block icon keeps the position it had before the change.
		Assert.Equal(5f, BlockAllIcon.Instance.transform.position.x);
	}
}
