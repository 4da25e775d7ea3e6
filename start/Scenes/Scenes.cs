/*
 * The scene and prefab registry: one builder per scene that the code loads by name and per prefab
 * it loads by path. Each builder creates the project's own classes on GameObjects as the scene
 * would hold them, with the children the code finds by name; art is left blank.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using EasyMotion2D;
using static SceneKit;

/// <summary>Marks a builder of the scene that the code loads by this name.</summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class SceneAttribute : Attribute
{
	public readonly string Name;
	public SceneAttribute(string name) { Name = name; }
}

/// <summary>Marks a builder of the prefab that the code loads by this Resources path.</summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class PrefabAttribute : Attribute
{
	public readonly string Path;
	public PrefabAttribute(string path) { Path = path; }
}

public static partial class Scenes
{
	/// <summary>Sound names the code plays through SoundController.</summary>
	public static readonly string[] SoundNames =
	{
		"Back", "BigBirdAttack", "BigBirdSkill", "BigWeaponReload", "BossDropGold", "BoxOpen", "BoxShake", "Button_Menu",
		"Buy", "CD", "CloseDoor", "DropBox", "EnemyAttack", "EnemyShield", "EnhancedSuccess", "Equip", "EvoultionSuccess",
		"ExpAdd", "Final Wave", "Fire", "GainGems", "GainGold", "GameOver", "GoldAK_Skill", "GoldAdd", "HeadShot",
		"Hit_HighDamage", "Hit_LowDamage", "Ice", "LaserReloading", "LevelUp", "Locked", "Music", "Recover", "Select",
		"SelectCard", "ShowCards", "SmallWeaponReload", "Sniper_1stAttack", "Sniper_2stAttack", "SpendGold", "Text",
		"TextType", "Thunder", "Update-Skill", "Victory", "WeaponSwitch", "Wind", "buff", "hit1", "sound-Shotguns",
		"sound-Shotguns Loading"
	};

	/// <summary>Registers every builder marked [Scene] or [Prefab] (the builders live in the files beside this one).</summary>
	public static void RegisterAll()
	{
		foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		{
			MethodInfo method = m;
			foreach (SceneAttribute scene in m.GetCustomAttributes<SceneAttribute>())
				EngineLoop.RegisterScene(scene.Name, () => Call(method));
			foreach (PrefabAttribute prefab in m.GetCustomAttributes<PrefabAttribute>())
				EngineLoop.RegisterPrefab(prefab.Path, () => (GameObject)Call(method));
		}
	}

	static object Call(MethodInfo m)
	{
		try { return m.Invoke(null, null); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
	}

	/// <summary>The scene's camera; returns its animation (the battle shakes the camera with it).</summary>
	static Animation MainCamera()
	{
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		return cam.AddComponent<Animation>();
	}

	/// <summary>The logo and login screen, with the managers that live for the whole run.</summary>
	[Scene("Preload")]
	static void Preload()
	{
		MainCamera();
		Managers();

		LogoScene logo = Make<LogoScene>("LogoScene");
		logo.startButton = Button("StartButton", logo.transform, logo, "Invoke_LoadNextScene").gameObject;
		logo.LogoAnim.AddClip(Clip("animation-LOGO", 2f));
		logo.LogoAnim.AddClip(Clip("animation-LOGO1", 2f));
	}

	/// <summary>
	/// The sound objects each scene holds (the newest one's Awake takes the singletons): the sound
	/// player with its clips, the music manager, and the scene's music tracks.
	/// </summary>
	public static void Audio(Transform parent, params string[] music)
	{
		SoundPlayers(parent, music.Length > 0 ? music[0] : "Music");
		MusicController tracks = Obj("MusicController", parent).AddComponent<MusicController>();
		tracks.audioSource = new AudioSource[music.Length];
		for (int i = 0; i < music.Length; i++)
		{
			tracks.audioSource[i] = Obj(music[i], tracks.transform).AddComponent<AudioSource>();
			tracks.audioSource[i].clip = AudioClip.Create(music[i], 60f);
		}
	}

	/// <summary>The sound player with a clip of each sound the code plays, and the music manager playing music.</summary>
	static void SoundPlayers(Transform parent, string music)
	{
		GameObject sound = Obj("SoundController", parent);
		for (int i = 0; i < 4; i++) sound.AddComponent<AudioSource>();
		SoundController soundController = Add<SoundController>(sound);
		soundController.soundArray = new AudioClip[SoundNames.Length];
		for (int i = 0; i < SoundNames.Length; i++) soundController.soundArray[i] = AudioClip.Create(SoundNames[i], 1f);

		AudioManager audio = Make<AudioManager>("AudioManager", parent);
		audio.musicSource.clip = AudioClip.Create(music, 60f);
	}

	/// <summary>The objects the first scene keeps alive across scenes (DontDestroyOnLoad), with the tuning set in their inspectors.</summary>
	static void Managers()
	{
		Make<GameRunningData>("GameRunningData").GameSpeed = 1f;
		Make<LoadingTipsManager>("LoadingTipsManager");

		Audio(null, "Music");

		Make<PGIAPManager>("PGIAPManager");
		Make<ServerTime>("ServerTime");
		Make<DailyTime>("DailyTime");
		Make<C2SManager>("C2SManager");
		Make<PGHighScoreBinding>("PGHighScoreBinding");
		// The server loading overlay; its error panel retries the call that failed, or quits.
		ServerLoading loading = Make<ServerLoading>("ServerLoading");
		Button("Button_ErrorConfirm", loading.ErrorPanel.transform, loading, "Invoke_ErrorConfirm");
		Button("Button_ErrorCancel", loading.ErrorPanel.transform, loading, "Invoke_ErrorCancel");
		CombatTuning(Make<CombatData>("CombatData"));
		Make<SkillData>("SkillData").range = 80;
		Make<CharactorAnimation>("CharactorAnimation");
	}
}
