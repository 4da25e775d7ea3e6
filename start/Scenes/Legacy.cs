/*
 * The older scenes the scripts still load and the debug tools they hold: the legacy first-scene
 * splash whose LogoController goes to "MainMenu" (LegacyPreload, with the server mail test that
 * keeps itself across scenes), the title menu "MainMenu", the legacy objects of the shared
 * "Loading" scene (LegacyLoading: LoadingManager1 loads GameRunningData.NextScene), and "Game"
 * with GameUIController, MainLogic and the debug group (volume tuner, data upload, slot reels,
 * weapon creator, map menu demo, weapon list, message test). DebugTools gives the volume tuner that
 * AudioManager and SoundController read in the scenes other builders make.
 */
using System.Reflection;
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>
	/// The legacy entry, built on top of the managers of the first scene: a full-screen splash whose
	/// LogoController loads "MainMenu" (its waiting time is 0, so on the first frame), and the
	/// server mail test, which sends its gift to the player's own id.
	/// </summary>
	public static void LegacyPreload()
	{
		GameObject logo = Obj("Logo");
		logo.AddComponent<GUITexture>();
		logo.AddComponent<LogoController>();

		PGHighScoreUITest mail = Make<PGHighScoreUITest>("PGHighScoreUITest");
		mail.msgReceiverID = GameRunningData.m_pIns.userInfo.userId;
	}

	/// <summary>
	/// The legacy objects of "Loading": LoadingManager1 loads GameRunningData.NextScene (set by
	/// MainMenuUIController.Invoke_Survive). LoadingManager, which loads "Game" whatever NextScene
	/// says, is not placed beside it: the two would load the scene twice.
	/// </summary>
	public static void LegacyLoading()
	{
		GameObject loading = Obj("LoadingManager1");
		loading.AddComponent<LoadingManager1>();
		Text("LoadingText", loading.transform, "Loading...");
	}

	/// <summary>
	/// The volume tuner: the factors AudioManager (battle and boss music) and SoundController (each
	/// sound by name) multiply volumes by. Its window shows only with isDebugVolum set.
	/// </summary>
	public static DebugAudioVolum DebugTools(Transform parent)
	{
		DebugAudioVolum tuner = Make<DebugAudioVolum>("DebugAudioVolum", parent);
		// The inspector's factors: half volume, as the tuner answers for a sound it does not list.
		foreach (FieldInfo f in typeof(DebugAudioVolum).GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.FieldType == typeof(float) && f.Name != "friendVolumeCoefficient") f.SetValue(tuner, 0.5f);
		return tuner;
	}

	/// <summary>The title menu: the touch screen, the menu buttons, the settings panel with the mute toggles.</summary>
	[Scene("MainMenu")]
	static void MainMenu()
	{
		MainCamera();
		// The music and sound players (each Awake makes itself the one in use).
		SoundPlayers(null, "Music");
		Make<InitLogic>("InitLogic");

		GameObject background = Obj("BackGround");
		background.AddComponent<MeshRenderer>();
		background.AddComponent<MaterialOffset>();
		GameObject[] rolls = new GameObject[2];
		for (int i = 0; i < rolls.Length; i++)
		{
			rolls[i] = Obj("BG_" + (i + 1), background.transform);
			rolls[i].AddComponent<MeshRenderer>();
			rolls[i].AddComponent<MainMenuMovement>().scrollSpeed = 0.02f * (i + 1);
		}

		GameObject touch = Obj("TouchScreen");
		touch.AddComponent<MeshRenderer>();
		touch.AddComponent<TouchScreen>();
		Text("TouchScreenText", touch.transform, "Touch the screen");

		MainMenuUIController ui = Obj("MainMenuUIController").AddComponent<MainMenuUIController>();
		ui.m_TouchScreen = touch;
		ui.m_Loading = Obj("Loading", ui.transform, false);
		Text("LoadingText", ui.m_Loading.transform, "Loading...");
		ui.m_SettingsPanel = Obj("SettingsPanel", ui.transform, false);
		Fill(ui);
		Transform main = Obj("MainPanel", ui.transform).transform;
		Button("Survive", main, ui, "Invoke_Survive");
		Button("Setting", main, ui, "Invoke_Setting");
		Button("Option", main, ui, "Invoke_OptionPanel");
		Button("About", main, ui, "Invoke_About");
		Button("Credit", main, ui, "Invoke_Credit");
		Button("Eula", main, ui, "Invoke_EulaAction");
		Button("Privacy", main, ui, "Invoke_PrivacyAction");
		Button("Terms", main, ui, "Invoke_TermsAction");
		Button("BackToLogo", main, ui, "Invoke_BackToLogo");
		Button("Quit", main, ui, "Invoke_QuitGame");

		// The settings panel is MenuManager's option group: music and sound on and off.
		MenuManager menu = Obj("MenuManager").AddComponent<MenuManager>();
		Transform panel = ui.m_SettingsPanel.transform;
		menu.m_OptionGroup = ui.m_SettingsPanel;
		menu.m_TouchScreen = touch;
		menu.m_MainPanel = main.gameObject;
		menu.m_BackGround = background;
		menu.m_BG_Group = rolls;
		menu.m_MusicOn_Cover = Obj("MusicOn_Cover", panel);
		menu.m_MusicOff_Cover = Obj("MusicOff_Cover", panel);
		menu.m_SoundOn_Cover = Obj("SoundOn_Cover", panel);
		menu.m_SoundOff_Cover = Obj("SoundOff_Cover", panel);
		Button("MusicOn", panel, menu, "Invoke_MusicOn");
		Button("MusicOff", panel, menu, "Invoke_MusicOff");
		Button("SoundOn", panel, menu, "Invoke_SoundOn");
		Button("SoundOff", panel, menu, "Invoke_SoundOff");
		Fill(menu);
	}

	/// <summary>The legacy game scene: GameUIController, MainLogic (first-run prefs) and the debug group.</summary>
	[Scene("Game")]
	static void Game()
	{
		MainCamera();
		SoundPlayers(null, "Music");

		GameUIController game = Obj("GameUIController").AddComponent<GameUIController>();
		MainLogic logic = Obj("MainLogic").AddComponent<MainLogic>();
		logic.UIController = game.gameObject;
		Fill(logic);
		game.MainLogic = logic.gameObject;
		game.LodingGroup = Obj("LodingGroup", game.transform);
		Text("LoadingText", game.LodingGroup.transform, "Loading...");
		game.m_DebugGroup = Obj("DebugGroup");
		game.m_DebugManager = game.m_DebugGroup;
		game.ShowStageTittleTime = 2f;
		Fill(game);
		Button("Option", game.transform, game, "Invoke_Option");
		Button("BackToMainMenu", game.transform, game, "Load2MainMenu");

		DebugGroup(game.m_DebugGroup.transform);
	}

	/// <summary>The debug tools of the game scene, each on its own object under the group.</summary>
	static void DebugGroup(Transform group)
	{
		DebugTools(group).isDebugVolum = true;
		Make<DataTools>("DataTools", group);

		// The slot reel test: three reels of items stacked upwards, scrolling down.
		ItemManager reels = Obj("SlotReels", group).AddComponent<ItemManager>();
		reels.sprite = Prefab(() => Make<Item>("ReelItem").gameObject).GetComponent<Item>();
		reels.slot1 = Obj("Slot1", reels.transform);
		reels.slot2 = Obj("Slot2", reels.transform);
		reels.slot3 = Obj("Slot3", reels.transform);
		reels.ItemHight = 100;
		reels.interval = 0.05f;
		reels.times = 3;
		reels.speed = -40;
		reels.Top1 = Obj("Top1", reels.slot1.transform, new Vector3(0, 1000, 0));
		reels.Top2 = Obj("Top2", reels.slot2.transform, new Vector3(0, 1000, 0));
		reels.Top3 = Obj("Top3", reels.slot3.transform, new Vector3(0, 1000, 0));
		Fill(reels);
		Button("Scroll1", reels.transform, reels, "Scroll1");
		Button("Scroll2", reels.transform, reels, "Scroll2");
		Button("Scroll3", reels.transform, reels, "Scroll3");

		// The weapon creator: weapon index, colour and stars, shown as text.
		CreateWeapon creator = Obj("WeaponCreator", group).AddComponent<CreateWeapon>();
		creator.colorBtn = Control<UIStateToggleBtn>("ColorBtn", creator.transform, creator, "ChangeColor");
		creator.colorBtn.stateNames = new string[] { "White", "Red", "Blue", "Green" };
		creator.starBtn = Control<UIStateToggleBtn>("StarBtn", creator.transform, creator, "ChangeStar");
		creator.starBtn.stateNames = new string[] { "1", "2", "3", "4", "5" };
		creator.text = Text("WeaponText", creator.transform);
		Fill(creator);
		Button("NextWeapon", creator.transform, creator, "Next");
		Button("PreWeapon", creator.transform, creator, "Pre");
		Button("CreateWeapon", creator.transform, creator, "CreatWp");
		Make<DialogManager>("DialogManager", group);

		// The map menu demo: normal and event stage lists, sub-stages and the confirmation.
		UIDemo map = Obj("UIDemo", group).AddComponent<UIDemo>();
		map.Root_Stage = Obj("Root_Stage", map.transform);
		for (int i = 0; i < 4; i++) Button("Map_Stage" + i, map.Root_Stage.transform, map, "Invoke_StageNormal", i.ToString());
		map.Root_StageEvent = Obj("Root_StageEvent", map.transform);
		Button("Map_StageEvent", map.Root_StageEvent.transform, map, "Invoke_StageEvent_01");
		map.Root_StageSub = Obj("Root_StageSub", map.transform);
		Button("Map_StageSub", map.Root_StageSub.transform, map, "Invoke_StageSub_01");
		map.Root_StageSub_Event = Obj("Root_StageSub_Event", map.transform);
		Button("Map_StageSubEvent", map.Root_StageSub_Event.transform, map, "Invoke_StageSubEvent_01");
		map.Root_Confirming = Obj("Root_Confirming", map.transform);
		Button("Map_Start", map.Root_Confirming.transform, map, "Invoke_Start");
		map.Button_Event = Button("Map_Event", map.transform, map, "Invoke_NormalOrEvent").gameObject;
		map.Button_Normal = Button("Map_Normal", map.transform, map, "Invoke_NormalOrEvent").gameObject;
		map.Button_Back = Button("Map_Back", map.transform, map, "Invoke_Back").gameObject;

		// The weapon list test: items 10, 20, 30... in a scroll list.
		WeaponController weapons = Obj("WeaponController", group).AddComponent<WeaponController>();
		weapons.list = Obj("WeaponList", weapons.transform).AddComponent<UIScrollList>();
		weapons.itemObject = Prefab(() =>
		{
			UIListItem item = Obj("WeaponItem").AddComponent<UIListItem>();
			item.methodToInvoke = "CurSelectWeapon";
			return item.gameObject;
		});
		weapons.itemCount = 5;

		// The message test: Receive_Msg to the group (no script receives it).
		Obj("Test", group).AddComponent<Test>().m_ObjTarget = group.gameObject;
	}
}
