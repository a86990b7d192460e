// The start. Unity would load the game's first scene, create its objects with their inspector values
// and run the frame loop; here the stand-in engine does that part and no more.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Boot
{
	public const int Version = 1;
	public const int FreeMysteryID = 0;
	public const int PaidMysteryID = 1;

	// Creates an object with one component the way a scene load does: the inspector values are set
	// before Awake.
	public static T Spawn<T>(string name, Action<T> init = null, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		T component = go.AddComponent<T>();
		if (init != null) {
			init(component);
		}
		go.SetActive(true);
		return component;
	}

	// The objects of the boot scene: one free mystery and one store product that unlocks another.
	public static void CreateBootObjects(int version = Version, bool debugBuild = true)
	{
		if (debugBuild) {
			Spawn<DebugMenuFactory>("DebugMenuFactory", factory => factory.gameObject.AddComponent<DebugMenuTrriger>());
		}
		Spawn<Global>("Global", global => {
			global.FreePlayMysteryIDs.Add(FreeMysteryID);
			Host.SetSerializedField(global, "AndroidPaymentInfo", new List<PaymentInfo> {
				new PaymentInfo { ProductID = "mystery_002", PlayableMysteryIDs = new int[] { PaidMysteryID } },
			});
		});
		Spawn<SaveDataMediator>("SaveDataMediator", mediator => mediator.Version = version);
		Spawn<SaveIcon>("SaveIcon");
		Spawn<EventPlayer>("EventPlayer");
		Spawn<BlockAllIcon>("BlockAllIcon");
		Spawn<CommonSndPlayer>("CommonSndPlayer", player => {
			player.BGMClips = new AudioClip[] { new AudioClip { name = "bgm_000", length = 60f } };
			player.SEClips = new AudioClip[5];
			for (int i = 0; i < player.SEClips.Length; i++) {
				player.SEClips[i] = new AudioClip { name = "se_" + i.ToString("D3"), length = 0.5f };
			}
		});
		Spawn<MessageResource>("MessageResource");
		Spawn<TalkResources>("TalkResources");
		Spawn<TalkSetting>("TalkSetting");
		Spawn<MysteryIDConverter>("MysteryIDConverter", converter => converter.MysteryIDs = new int[] { FreeMysteryID, PaidMysteryID });
		Spawn<SideBanner>("SideBanner");
	}

	// The data-select screen's button for a new game in the selected slot: it creates the slot, plays
	// the first-boot events once and changes to the case select.
	public static UIButton CreateNewGameButton()
	{
		EventFlash flash = Spawn<EventFlash>("first_boot_flash", e => e.Flashs = new FlashConfig[] { new FlashConfig() });
		EventPlayFirstBoot firstBoot = Spawn<EventPlayFirstBoot>("first_boot", e => e.FirstBootEvents = new GameObject[] { flash.gameObject });
		EventCreateSaveSlot create = Spawn<EventCreateSaveSlot>("create_slot");
		EventChangeScene change = Spawn<EventChangeScene>("change_scene", e => e.NextScene = eSceneSetter.MysterySelect);
		EventAutoPlay sequence = Spawn<EventAutoPlay>("new_game", e => e.AutoEvents = new GameObject[] {
			create.gameObject, firstBoot.gameObject, change.gameObject });
		UIButton button = sequence.gameObject.AddComponent<UIButton>();
		button.SetValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
		return button;
	}

	// Boots the game and runs frames until its save data is set up.
	public static SaveDataMediator Start(int version = Version, bool debugBuild = true)
	{
		Host.Reset();
		CreateBootObjects(version, debugBuild);
		if (!Host.RunUntil(() => SaveDataMediator.Instance != null && SaveDataMediator.Instance.isEndSetup())) {
			throw new InvalidOperationException("the save data never finished its setup");
		}
		return SaveDataMediator.Instance;
	}

	static void printSlots(SaveDataMediator mediator)
	{
		for (int slot = 0; slot < SaveDataMediator.SAVE_SLOT_NUM; slot++) {
			SaveGameData game = mediator.getGameData(slot);
			List<int> mysteries = new List<int>();
			mediator.getMysteryEnvDataKeys(ref mysteries, slot);
			Console.WriteLine("Slot " + slot + ": used=" + mediator.isUseSlot(slot)
				+ " mystery=" + game.getSelectMysteryID()
				+ " saved=" + game.getDateData().getYear() + "/" + game.getDateData().getMonth() + "/" + game.getDateData().getDay()
				+ " play time=" + game.getPlayTime().getHour() + ":" + game.getPlayTime().getMinute() + ":" + game.getPlayTime().getSecond()
				+ " mysteries=" + string.Join(",", mysteries));
		}
	}

	public static void Main()
	{
		SaveDataMediator mediator = Start();
		Console.WriteLine();
		Console.WriteLine("Booted: Initialized=" + PlayerPrefs.GetInt(SaveDataStrings.Initialized)
			+ " ver=" + PlayerPrefs.GetInt(SaveDataStrings.verName) + " release up=" + mediator.isReleaseVersionUp());
		printSlots(mediator);
		Console.WriteLine("Mystery " + FreeMysteryID + " playable=" + mediator.isPlayable(FreeMysteryID)
			+ ", mystery " + PaidMysteryID + " playable=" + mediator.isPlayable(PaidMysteryID));

		Console.WriteLine();
		Console.WriteLine("Tapping New Game on slot 1 of the data-select screen...");
		Host.Levels[Scene.getSceneName(eSceneSetter.MysterySelect)] = () => new GameObject("mystery_select");
		mediator.setSelectSaveSlot(1);
		UIButton newGame = CreateNewGameButton();
		Host.RunFrames(1);
		newGame.Tap();
		Host.RunUntil(() => Application.loadedLevelName != "");
		Console.WriteLine();
		Console.WriteLine("Level loaded: " + Application.loadedLevelName + ", first boot finished="
			+ mediator.getSystemData().FinishFirstBoot + ", side banner shown=" + SideBanner.Instance.gameObject.activeSelf);
		printSlots(mediator);
	}
}
