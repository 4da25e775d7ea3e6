/*
 * The battle: the "Battle" scene and everything the battle code instantiates. The scene holds the
 * world (camera, backdrop root, fence, the player with his guns), the managers the battle reaches
 * through their statics (EnemyManager, BattleLogicManager, BulletManager, EffectFactory, ...), the
 * HUD and its buttons, and the game-over screen. The backdrops are prefabs by path
 * (Prefabs/Scenes/Battle_Scene_0N); guns, bullets, the snipe line, enemy templates, the thrown bone,
 * the gold drop, damage digits, effects and the result screen are inspector prefabs.
 *
 * Layout (world units = screen pixels, camera at 0,0): the player stands left of the fence
 * (Common.FENCE_X), enemies walk in from the right edge on seven rows. The backdrop's "Field"
 * collider (tag BattleTag) lies behind the whole field, so a touch anywhere on it aims; a touch on
 * an enemy aims at the enemy, a touch on the player ("PlayerTag") moves him.
 *
 * Bosses, skills, the N-bomb and the victory screen come on top of this through BattleExtras (a
 * partial method another file may implement), which gets the parts built here.
 */
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;
using static SceneKit;
using Sprite = EasyMotion2D.Sprite;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public static partial class Scenes
{
	/// <summary>The parts of the battle scene, handed to BattleExtras.</summary>
	public sealed class BattleParts
	{
		public BattleLogicManager logic;
		public EnemyManager enemies;
		public PlayerBase player;
		public Fence fence;
		public WeaponSkillFactory skillFactory;
		public BossManager bosses;
		/// <summary>The world (enemies, player, fence) and the HUD roots.</summary>
		public Transform world;
		public Transform hud;
		/// <summary>The camera's animation (its shakes).</summary>
		public Animation cameraShake;
		/// <summary>The skill bar's group, tagged SkillUIController.</summary>
		public GameObject skillGroup;
	}

	/// <summary>Adds bosses, skills and the result screen to the battle (implemented beside this file).</summary>
	static partial void BattleExtras(BattleParts parts);

	/// <summary>Where the player stands, left of the fence.</summary>
	const float PlayerX = -340f;
	const float PlayerY = -40f;

	#region scene

	[Scene("Battle")]
	static void Battle()
	{
		Animation shake = MainCamera();
		shake.playAutomatically = false;
		shake.AddClip(new AnimationClip("Shake", 0.3f));

		Transform world = Obj("World").transform;
		GameObject sceneRoot = Obj("Sceen_root", world);
		Transform hud = Obj("Root_UI").transform;
		Transform over = Obj("UI_Over").transform;

		// Managers whose Start the others rely on come first (EnemyManager before BattleLogicManager).
		Make<BattleRunningData>("BattleRunningData");
		EnemyManager enemies = Obj("EnemyManager").AddComponent<EnemyManager>();
		BattleLogicManager logic = Obj("BattleLogicManager").AddComponent<BattleLogicManager>();
		BulletManager bullets = Obj("BulletManager").AddComponent<BulletManager>();
		EffectFactory effects = Obj("EffectFactory").AddComponent<EffectFactory>();
		DropItemManager drops = Obj("DropItemManager").AddComponent<DropItemManager>();
		BattleDigitManager digits = Obj("BattleDigitManager").AddComponent<BattleDigitManager>();
		ThrowManager throws = Obj("ThrowManager").AddComponent<ThrowManager>();
		WeaponManager weapons = Obj("WeaponManager").AddComponent<WeaponManager>();
		BossManager bosses = Obj("BossManager").AddComponent<BossManager>();
		bosses.spirits = new BossBase[0];
		SurviveStageConfig survive = Make<SurviveStageConfig>("SurviveStageConfig");

		GameObject music = Obj("MusicController");
		AudioSource battleMusic = music.AddComponent<AudioSource>();
		battleMusic.clip = AudioClip.Create("Battle", 60f);
		music.AddComponent<MusicController>().audioSource = new AudioSource[] { battleMusic };

		// The world and the HUD: fence, combo counter, HUD, player.
		Fence fence = BuildFence(world, hud);
		BuildCombo(hud);
		BattleUIControler ui = BuildHud(hud, logic, enemies);
		PlayerBase player = BuildPlayer(world, ui);

		GameObject skillGroup = ui.transform.Find("SkillGroup").gameObject;

		WeaponSkillFactory skillFactory = Obj("WeaponSkillFactory").AddComponent<WeaponSkillFactory>();
		skillFactory.fence = fence;
		skillFactory.Boy_Player = player;
		skillFactory.Girl_Player = player;

		UIBattle_Tutorial tutorial = BattleTutorialParts(hud);
		tutorial.HpPanel = fence.Progress_HP.gameObject;
		tutorial.GoldPanel = ui.Text_Gold.gameObject;
		tutorial.Changebtn_Red = ui.transform.Find("NextWeapon").gameObject;
		Dialog(over);
		GameOverManager gameOver = BuildGameOver(over);

		// Prefabs the managers instantiate.
		weapons.AnimationClips = WeaponClips();
		weapons.weaponPrefabs = new WeaponFight[(int)WEAPON_NAME.Laser + 1];
		for (int i = 0; i <= (int)WEAPON_NAME.Laser; i++)
		{
			WEAPON_NAME name = (WEAPON_NAME)i;
			weapons.weaponPrefabs[i] = Prefab(() => Gun(name).gameObject).GetComponent<WeaponFight>();
		}
		bullets.bullet = BulletPrefabs();
		bullets.snipeLine = Prefab(() => SnipeLinePrefab().gameObject).GetComponent<SnipeLine>();
		effects.effects = EffectPrefabs();
		effects.pre_ShieldDead = Prefab(() => Effect<EffectShieldDead>("EffectShieldDead", 0.6f).gameObject);
		drops.dropItemSprites = new DropItemBase[] { Prefab(() => GoldDropPrefab().gameObject).GetComponent<DropItemBase>() };
		digits.digitSprite = new GameObject[] { Prefab(() => DigitPrefab("DigitNormal")), Prefab(() => DigitPrefab("DigitCritical")) };
		throws.itemSprite = new GameObject[] { Prefab(() => BonePrefab()) };

		enemies.battleLogicManager = logic;
		enemies.sur_StageConfig = survive;
		enemies.Charactor_Player = player.gameObject;
		enemies.screenShake = shake;
		enemies.enemyData = new EnemyBase[]
		{
			Prefab(() => Zombie<EnemyZombie01>("Zombie01", "Zombie1_", ENEMY_TYPE.ENEMY_ZOMBIE_01, 40).gameObject).GetComponent<EnemyBase>(),
			Prefab(() => Zombie<EnemyZombie02>("Zombie02", "Zombie2_", ENEMY_TYPE.ENEMY_ZOMBIE_02, 30).gameObject).GetComponent<EnemyBase>(),
			Prefab(() => ShieldZombie().gameObject).GetComponent<EnemyBase>(),
			Prefab(() => Zombie<EnemyZombie04>("Zombie04", "Zombie4_", ENEMY_TYPE.ENEMY_ZOMBIE_04, 80).gameObject).GetComponent<EnemyBase>(),
			Prefab(() => ThrowZombie().gameObject).GetComponent<EnemyBase>(),
			// The nurse's heal clip raises Blood when the heal lands.
			Prefab(() => Zombie<EnemyNurse>("NurseZombie", "NurseZombie_", ENEMY_TYPE.ENEMY_NURSE, 20, Clip("NurseZombie_Blood", 1f, 0.6f, "Blood")).gameObject).GetComponent<EnemyBase>(),
		};

		logic.m_pEnemyManager = enemies;
		logic.m_GameOverManager = gameOver;
		logic.m_ResultManager = Prefab(() => ResultPrefab().gameObject).GetComponent<ResultManager>();
		logic.fence = fence;
		logic.Boy_Player = player;
		logic.Girl_Player = player;
		logic.Sceen_root = sceneRoot;
		logic.Root_UI = hud.gameObject;
		logic.DropBoxs = Obj("DropBoxs", hud);
		Fill(logic);
		Fill(enemies);
		Fill(bullets);
		Fill(effects);
		Fill(drops);
		Fill(digits);
		Fill(throws);
		Fill(weapons);
		Fill(bosses);
		Fill(skillFactory);

		BattleParts parts = new BattleParts();
		parts.logic = logic;
		parts.enemies = enemies;
		parts.player = player;
		parts.fence = fence;
		parts.skillFactory = skillFactory;
		parts.bosses = bosses;
		parts.world = world;
		parts.hud = hud;
		parts.cameraShake = shake;
		parts.skillGroup = skillGroup;
		BattleExtras(parts);
	}

	/// <summary>
	/// The combat tuning the battle (and the stage menu, CombatData.soloStages) reads, as the first
	/// scene's CombatData holds it from the editor (Managers).
	/// </summary>
	static void CombatTuning(CombatData combat)
	{
		combat.damageUp = 1.1f;
		combat.damageDown = 0.9f;
		combat.headshotDamage = 2f;
		combat.firendDamageAdjust = 0.5f;
		combat.angerRecover_restraint = 2;
		combat.angerRecover_normal = 1;
		combat.angerRecover_eachWave = 5;
		combat.repelSpeed = 60f;
		combat.repelSpeed_Shotgun = 120f;
		combat.repelCD = 0.5f;
		combat.repelTime = 0.15f;
		combat.ShotgunAngle = 30;
		combat.ShotgunOffest = 40;
		combat.ShotgunHeadshotProbability = 10;
		combat.ShotgunHitNumber = 2;
		combat.soloStages = new int[] { 0 };
		combat.WarnningWait = 2f;
		combat.ManaReduceRate = 1f;
		combat.comboPoint = new int[] { 5, 10, 20, 30, 50 };
		combat.comboTime = new float[] { 3f, 3f, 2.5f, 2f, 1.5f };
		combat.comboBonus = new int[] { 10, 20, 40, 60, 100 };
		combat.snipeRatio = new float[] { 1f, 0.8f, 0.6f, 0.4f };
		combat.shootOffSet = 50f;
	}

	#endregion

	#region backdrops

	[Prefab("Prefabs/Scenes/Battle_Scene_01")]
	static GameObject BattleScene01() { return Backdrop("Battle_Scene_01"); }

	[Prefab("Prefabs/Scenes/Battle_Scene_02")]
	static GameObject BattleScene02() { return Backdrop("Battle_Scene_02"); }

	[Prefab("Prefabs/Scenes/Battle_Scene_03")]
	static GameObject BattleScene03() { return Backdrop("Battle_Scene_03"); }

	[Prefab("Prefabs/Scenes/Battle_Scene_04")]
	static GameObject BattleScene04() { return Backdrop("Battle_Scene_04"); }

	[Prefab("Prefabs/Scenes/Battle_Scene_05")]
	static GameObject BattleScene05() { return Backdrop("Battle_Scene_05"); }

	/// <summary>A backdrop: the picture and the field a touch aims on (right of the fence).</summary>
	static GameObject Backdrop(string name)
	{
		GameObject scene = Obj(name);
		Obj("Background", scene.transform);
		GameObject field = Obj("Field", scene.transform, new Vector3(72f, -20f, 0f));
		field.tag = "BattleTag";
		field.AddComponent<BoxCollider>().size = new Vector3(656f, 440f, 1f);
		return scene;
	}

	#endregion

	#region world

	static Fence BuildFence(Transform world, Transform hud)
	{
		GameObject go = Obj("Fence", world, new Vector3(Common.FENCE_X, PlayerY, 0));
		Fence fence = go.AddComponent<Fence>();
		fence.fenceNormal = new GameObject[3];
		fence.fenceBreak = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			fence.fenceNormal[i] = Obj("Fence_" + (i + 1), go.transform, new Vector3(0, 80 - 80 * i, 0));
			fence.fenceBreak[i] = Obj("FenceBroken_" + (i + 1), go.transform, new Vector3(0, 80 - 80 * i, 0));
			fence.fenceBreak[i].SetActive(false);
		}
		fence.LiBa = new GameObject[0];
		fence.bloods = new PackedSprite[] { Make<PackedSprite>("Blood_1", hud), Make<PackedSprite>("Blood_2", hud) };
		fence.Progress_HP = Make<UIProgressBar>("FenceHP", hud);
		fence.Text_HP = Text("FenceHPText", hud);
		Fill(fence);
		return fence;
	}

	static void BuildCombo(Transform hud)
	{
		GameObject go = Obj("ComboManager", hud);
		ComboManager combo = go.AddComponent<ComboManager>();
		GameObject root = Obj("UIRoot_Combo", go.transform);
		root.AddComponent<Animation>().AddClip(new AnimationClip("ComboPop", 0.3f));
		combo.UIRoot_Combo = root;
		combo.ComboNumber = Text("ComboNumber", root.transform);
		combo.BounsNumber = Text("ComboBonus", root.transform);
		combo.BounsShowTime = 1.5f;
		Fill(combo);
	}

	/// <summary>
	/// The player: one body for every character (EquipManager dresses it), a gun mount that turns
	/// to the aim (weaponObj, the parent of the guns) with one gun of each WEAPON_NAME (weaponSprites
	/// by WEAPON_NAME - 1) and the reserve gun, and the weapon buttons.
	/// </summary>
	static PlayerBase BuildPlayer(Transform world, BattleUIControler ui)
	{
		GameObject go = Obj("Player", world, new Vector3(PlayerX, PlayerY, 0));
		go.tag = "PlayerTag";
		go.AddComponent<BoxCollider>().size = new Vector3(60f, 110f, 10f);

		EquipManager equip = go.AddComponent<EquipManager>();
		equip.skeleton = new SpriteRenderer[7];
		for (int i = 0; i < equip.skeleton.Length; i++)
			equip.skeleton[i] = Obj("Body_" + i, go.transform).AddComponent<SpriteRenderer>();
		equip.othersSkeleton = new SpriteRenderer[] { Obj("Hand", go.transform).AddComponent<SpriteRenderer>(), Obj("Arm", go.transform).AddComponent<SpriteRenderer>() };
		equip.equip1 = new Sprite[7]; equip.equip2 = new Sprite[7]; equip.equip3 = new Sprite[7]; equip.equip4 = new Sprite[7];
		equip.equip5 = new Sprite[7]; equip.equip6 = new Sprite[7]; equip.equip7 = new Sprite[7]; equip.equip8 = new Sprite[7];

		PlayerBase player = go.AddComponent<PlayerBase>();
		player.anim = go.AddComponent<Animator>();
		player.moveSpeed = 150f;
		player.UIController = ui;

		GameObject buffer = Obj("Buffer", go.transform);
		buffer.AddComponent<SpriteRenderer>();
		PlayerBuffer playerBuffer = buffer.AddComponent<PlayerBuffer>();
		playerBuffer.animation = buffer.AddComponent<SpriteAnimation>();
		player.playerBuffer = playerBuffer;

		GameObject mount = Obj("Gun", go.transform, new Vector3(20f, 0f, 0f));
		player.weaponSprites = new WeaponFight[(int)WEAPON_NAME.Laser];
		for (int i = 1; i <= (int)WEAPON_NAME.Laser; i++)
		{
			WeaponFight gun = Gun((WEAPON_NAME)i);
			gun.transform.parent = mount.transform;
			gun.transform.localPosition = Vector3.zero;
			player.weaponSprites[i - 1] = gun;
		}
		WeaponFight reserve = Gun(WEAPON_NAME.EnergyCube);
		reserve.transform.parent = mount.transform;
		reserve.transform.localPosition = Vector3.zero;
		reserve.gameObject.SetActive(false);
		player.reserveWapon = reserve;

		// The weapon slots of the bar switch to their weapon; NextWeapon cycles through them.
		player.Button_changeWeapon1 = Button("Weapon1", ui.weaponBorders[0].transform, player, "ChangeWeaponByIndex", "0");
		player.Button_changeWeapon2 = Button("Weapon2", ui.weaponBorders[1].transform, player, "ChangeWeaponByIndex", "1");
		player.Button_changeWeapon3 = Button("Weapon3", ui.weaponBorders[2].transform, player, "ChangeWeaponByIndex", "2");
		Button("NextWeapon", ui.transform, player, "ChangeNextWeapon");
		// PlayerBase reloads by itself (paid) when a magazine is empty and has no manual reload to call.
		player.Button_Reload = Button("Reload", ui.transform, player, string.Empty);
		player.Button_Reload.gameObject.SetActive(false);
		Fill(player);
		return player;
	}

	#endregion

	#region guns and bullets

	/// <summary>One gun, named by its WEAPON_NAME (WeaponManager matches prefabs by name), of the class its kind fires with.</summary>
	static WeaponFight Gun(WEAPON_NAME name)
	{
		GameObject go = Obj(name.ToString());
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<SpriteAnimation>();
		go.AddComponent<AudioSource>();

		WeaponFight gun;
		switch (name)
		{
		case WEAPON_NAME.AK47:
			gun = go.AddComponent<GAKBattle>();
			gun.shootType = 1;
			break;
		case WEAPON_NAME.Barrett:
		case WEAPON_NAME.RSASS:
			gun = go.AddComponent<SnipeWeapon>();
			gun.shootType = 2;
			break;
		case WEAPON_NAME.M870:
		case WEAPON_NAME.Striker:
		case WEAPON_NAME.Zxal:
			ShotGunWeapon shotgun = go.AddComponent<ShotGunWeapon>();
			// Full damage nearer than P1, half up to P2, a tenth beyond.
			shotgun.ShotgunP1 = Obj("ShotgunP1", go.transform, new Vector3(250f, 0f, 0f));
			shotgun.ShotgunP2 = Obj("ShotgunP2", go.transform, new Vector3(450f, 0f, 0f));
			gun = shotgun;
			gun.shootType = 2;
			break;
		case WEAPON_NAME.Laser:
			LaserWeapon laser = go.AddComponent<LaserWeapon>();
			laser.LaserLine = Beam("LaserLine", go.transform);
			laser.popLightings = new Lighting[] { Beam("Pop_1", go.transform), Beam("Pop_2", go.transform), Beam("Pop_3", go.transform) };
			gun = laser;
			gun.shootType = 3;
			break;
		case WEAPON_NAME.MK46:
			gun = go.AddComponent<NormalFight>();
			gun.shootType = 3;
			break;
		case WEAPON_NAME.Magnum:
		case WEAPON_NAME.Desert_Eagle:
		case WEAPON_NAME.EnergyCube:
			gun = go.AddComponent<NormalFight>();
			gun.shootType = 0;
			break;
		default:
			gun = go.AddComponent<NormalFight>();
			gun.shootType = 1;
			break;
		}
		gun.shootSpeed = 1f;
		gun.bulletOri = Obj("BulletOri", go.transform, new Vector3(50f, 0f, 0f));
		GameObject fire = Obj("Fire", go.transform, new Vector3(55f, 0f, 0f));
		fire.AddComponent<SpriteRenderer>();
		gun.animation = fire.AddComponent<SpriteAnimation>();
		gun.fireAnimationName = "Fire";
		gun.shootSoundName = name == WEAPON_NAME.M870 || name == WEAPON_NAME.Striker ? "sound-Shotguns" : "Fire";
		gun.audioClip = AudioClip.Create("Shot_" + name, 0.2f);
		Fill(gun);
		return gun;
	}

	/// <summary>A beam of the laser gun: a line with a sprite at its far end.</summary>
	static Lighting Beam(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<LineRenderer>();
		Lighting beam = go.AddComponent<Lighting>();
		GameObject end = Obj("End", go.transform);
		beam.render = end.AddComponent<SpriteRenderer>();
		beam.animation = end.AddComponent<SpriteAnimation>();
		return beam;
	}

	/// <summary>The base clip of each gun's sprite (WeaponManager recolours a copy), by WEAPON_NAME value.</summary>
	static SpriteAnimationClip[] WeaponClips()
	{
		SpriteAnimationClip[] clips = new SpriteAnimationClip[(int)WEAPON_NAME.Laser + 1];
		for (int i = 0; i < clips.Length; i++)
		{
			clips[i] = Clip("Weapon_" + (WEAPON_NAME)i, 1f);
			clips[i].wrapMode = WrapMode.Loop;
		}
		return clips;
	}

	/// <summary>Bullets by BULLET_TYPE; the sniper's are tracers (its ray does the damage), the others hit by trigger.</summary>
	static NormalBullet[] BulletPrefabs()
	{
		NormalBullet[] bullets = new NormalBullet[(int)BULLET_TYPE.Glod + 1];
		for (int i = 0; i < bullets.Length; i++)
		{
			BULLET_TYPE type = (BULLET_TYPE)i;
			bullets[i] = Prefab(() => Bullet(type).gameObject).GetComponent<NormalBullet>();
		}
		return bullets;
	}

	static NormalBullet Bullet(BULLET_TYPE type)
	{
		GameObject go = Obj("Bullet_" + type);
		go.tag = "Bullet";
		go.layer = 2;
		bool snipe = type == BULLET_TYPE.Snipe_1 || type == BULLET_TYPE.Snipe_2 || type == BULLET_TYPE.Snipe_3;
		NormalBullet bullet = snipe ? go.AddComponent<SnipeBullet>() : go.AddComponent<NormalBullet>();
		bullet.m_moveSpeed = snipe ? 20f : 15f;
		if (!snipe) TriggerBox(go, Vector3.zero, new Vector3(16f, 6f, 10f));
		return bullet;
	}

	static SnipeLine SnipeLinePrefab()
	{
		GameObject go = Obj("SnipeLine");
		SnipeLine line = go.AddComponent<SnipeLine>();
		line.line = go.AddComponent<LineRenderer>();
		return line;
	}

	#endregion

	#region enemies

	/// <summary>
	/// An enemy template: body collider (tagged Enemy when it spawns), the "Head" child with its own
	/// collider and Head script, the HP bar, the hit effects and the clips its states play:
	/// Walk (looping, with TouchGround), Attack (Begin, then Attack when the blow lands), Dead (the
	/// stun pose) and Dead_1 (the death). The attack clip has no End event: EnemyBase.AttackEnd
	/// would park the zombie in the waiting state after one blow, and it should strike again every
	/// m_AttackRate seconds while it stands at the fence.
	/// </summary>
	static T Zombie<T>(string name, string enemyName, ENEMY_TYPE type, int attack, params SpriteAnimationClip[] extraClips) where T : EnemyBase
	{
		GameObject go = Obj(name);
		go.tag = "Enemy";
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		SpriteAnimation animation = go.AddComponent<SpriteAnimation>();
		List<SpriteAnimationClip> clips = new List<SpriteAnimationClip>();
		SpriteAnimationClip walk = Clip(enemyName + "Walk", 0.8f, 0.2f, "TouchGround", 0.6f, "TouchGround");
		walk.wrapMode = WrapMode.Loop;
		clips.Add(walk);
		clips.Add(Clip(enemyName + "Attack", 0.6f, 0.1f, "Begin", 0.3f, "Attack"));
		clips.Add(Clip(enemyName + "Dead", 0.8f));
		clips.Add(Clip(enemyName + "Dead_1", 1f));
		clips.AddRange(extraClips);
		animation.animations = clips.ToArray();

		TriggerBox(go, new Vector3(0f, 40f, 0f), new Vector3(50f, 80f, 10f));
		GameObject head = HeadTarget(go, 96f, new Vector3(36f, 32f, 10f));
		head.AddComponent<Head>().Enemy = go;

		GameObject hpGroup = Obj("HP", go.transform, new Vector3(0f, 130f, 0f));
		UIProgressBar hpBar = Obj("HpBar", hpGroup.transform).AddComponent<UIProgressBar>();

		GameObject effectRoot = Obj("Effects", go.transform, new Vector3(0f, 60f, 0f));
		SpriteAnimation[] effectAnims = new SpriteAnimation[3];
		string[] effectNames = { "Dizziness", "SlowDown", "BeShotByLaser" };
		for (int i = 0; i < effectNames.Length; i++)
		{
			GameObject e = Obj(effectNames[i], effectRoot.transform);
			e.AddComponent<SpriteRenderer>();
			effectAnims[i] = e.AddComponent<SpriteAnimation>();
			effectAnims[i].animations = new SpriteAnimationClip[] { Clip(effectNames[i], 0.5f) };
			effectAnims[i].clip = effectAnims[i].animations[0];
		}
		EnemyEffect effect = effectRoot.AddComponent<EnemyEffect>();
		effect.animations = effectAnims;

		T enemy = go.AddComponent<T>();
		enemy.spriteRenderer = renderer;
		enemy.spriteAnimation = animation;
		enemy.Head = head;
		enemy.m_HP_Group = hpGroup;
		enemy.HpBar = hpBar;
		enemy.effectManager = effect;
		enemy.EnemyName = enemyName;
		enemy.m_EnemyType = type;
		enemy.m_Attack = attack;
		enemy.m_AttackRate = 1f;
		enemy.m_EffectList = new List<GameObject>();
		// The shadow is art; a blank prefab would leave one empty object per spawn.
		Fill(enemy, "m_ShadowPrefab");
		return enemy;
	}

	/// <summary>Zombie 3 with the shield it carries in front (ZombieShield, a target of its own).</summary>
	static EnemyZombie03 ShieldZombie()
	{
		EnemyZombie03 zombie = Zombie<EnemyZombie03>("Zombie03", "Zombie3_", ENEMY_TYPE.ENEMY_ZOMBIE_03, 60);
		GameObject go = Obj("ZombieShield", zombie.transform, new Vector3(-40f, 45f, 0f));
		TriggerBox(go, Vector3.zero, new Vector3(36f, 90f, 10f));
		ZombieShield shield = go.AddComponent<ZombieShield>();
		shield.name = "ZombieShield_";
		shield.master = zombie;
		shield.spriteRender = go.AddComponent<SpriteRenderer>();
		shield.spriteAnimation = go.AddComponent<SpriteAnimation>();
		SpriteAnimationClip walk = Clip("ZombieShield_Walk", 0.8f);
		walk.wrapMode = WrapMode.Loop;
		shield.spriteAnimation.animations = new SpriteAnimationClip[] { walk, Clip("ZombieShield_Attack", 0.6f), Clip("ZombieShield_Dead", 0.6f) };
		zombie.shield = shield;
		return zombie;
	}

	/// <summary>A trigger collider on go (bodies, heads, shields, bullets and hurricanes are hit by trigger).</summary>
	static BoxCollider TriggerBox(GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	/// <summary>The "Head" child (tagged Head: a hit there is a headshot) at height y above the body.</summary>
	static GameObject HeadTarget(GameObject body, float y, Vector3 size)
	{
		GameObject head = Obj("Head", body.transform, new Vector3(0f, y, 0f));
		head.tag = "Head";
		TriggerBox(head, Vector3.zero, size);
		return head;
	}

	static EnemyThrowZombie ThrowZombie()
	{
		EnemyThrowZombie zombie = Zombie<EnemyThrowZombie>("ThrowZombie", "ThrowZombie_", ENEMY_TYPE.ENEMY_THROW, 40);
		// The bone leaves the thrower's hand.
		zombie.bone = Obj("bone", zombie.transform, new Vector3(-20f, 70f, 0f));
		return zombie;
	}

	static GameObject BonePrefab()
	{
		GameObject go = Obj("Bone");
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Bone>();
		return go;
	}

	#endregion

	#region drops, digits, effects

	static GoldDrop GoldDropPrefab()
	{
		GameObject go = Obj("GoldDrop");
		go.AddComponent<SpriteRenderer>();
		GoldDrop gold = go.AddComponent<GoldDrop>();
		gold.animation = Anim(go, 0.5f, null, "GoldBounce");
		gold.shadow = Obj("Shadow", go.transform, new Vector3(0f, -10f, 0f));
		gold.speed = 900f;
		// The coins fly to the gold counter at the top left.
		gold.destination = new Vector3(-300f, 215f, 0f);
		return gold;
	}

	static GameObject DigitPrefab(string name)
	{
		GameObject go = Obj(name);
		DigitSprite digit = go.AddComponent<DigitSprite>();
		digit.text = Text("Damage", go.transform);
		return go;
	}

	/// <summary>The effect prefabs by EFFECT_TYPE, each playing its name + "Start".</summary>
	static GameObject[] EffectPrefabs()
	{
		GameObject[] prefabs = new GameObject[(int)EFFECT_TYPE.Effect_HeadKill + 1];
		for (int i = 0; i < prefabs.Length; i++)
		{
			EFFECT_TYPE type = (EFFECT_TYPE)i;
			string name = type.ToString();
			switch (type)
			{
			case EFFECT_TYPE.Effect_FireBall:
				prefabs[i] = Prefab(() => Effect<EffectFireBall>(name, 0.5f).gameObject);
				break;
			case EFFECT_TYPE.Effect_Thunder:
				prefabs[i] = Prefab(() => Effect<EffectThunder>("EffectThunder", 0.6f, 0.6f, "Die").gameObject);
				break;
			case EFFECT_TYPE.Effect_Shotgun:
			case EFFECT_TYPE.Effect_Shotgun2:
				prefabs[i] = Prefab(() => ShotgunEffect(name).gameObject);
				break;
			default:
				prefabs[i] = Prefab(() => Effect<EffectHited>(name, 0.5f).gameObject);
				break;
			}
		}
		return prefabs;
	}

	static T Effect<T>(string name, float length, params object[] events) where T : EffectBase
	{
		GameObject go = Obj(name);
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		SpriteAnimation animation = go.AddComponent<SpriteAnimation>();
		animation.animations = new SpriteAnimationClip[] { Clip(name + "Start", length, events) };
		T effect = go.AddComponent<T>();
		effect.spriteRenderer = renderer;
		effect.spriteAnimation = animation;
		effect.m_EffectName = name;
		return effect;
	}

	static EffectShotgun ShotgunEffect(string name)
	{
		EffectShotgun effect = Effect<EffectShotgun>(name, 0.3f);
		effect.spriteAnimation.animations = new SpriteAnimationClip[] { Clip(name + "Red", 0.3f), Clip(name + "Blue", 0.3f), Clip(name + "Green", 0.3f) };
		return effect;
	}

	/// <summary>The result screen (a defeat hands straight on to GameOverManager); its art shows only when a victory opens it.</summary>
	static ResultManager ResultPrefab()
	{
		ResultManager result = Make<ResultManager>("ResultManager");
		foreach (Transform child in result.transform)
		{
			child.gameObject.SetActive(false);
		}
		return result;
	}

	#endregion

	#region HUD

	/// <summary>
	/// The HUD: gold, gems, ammo, the weapon bar and current weapon, the mode and its progress, the
	/// enemy progress slider, pause and its panel, speed 1x/2x, next wave, and the revive, gem and
	/// N-bomb panels of BattleUIControler.
	/// </summary>
	static BattleUIControler BuildHud(Transform hud, BattleLogicManager logic, EnemyManager enemies)
	{
		GameObject battleUI = Obj("BattleUI", hud);
		logic.BattleUI = battleUI;

		GameObject go = Obj("BattleUIControler", hud);
		BattleUIControler ui = go.AddComponent<BattleUIControler>();
		ui.Text_Gold = Text("Gold", battleUI.transform);
		ui.Text_Gem = Text("Gem", battleUI.transform);
		ui.Text_BullentNum = Text("Bullets", battleUI.transform);
		ui.Text_Capacity = Text("Capacity", battleUI.transform);
		ui.Text_BulletCost = Text("BulletCost", battleUI.transform);
		ui.Anim_BulletCost = Anim(ui.Text_BulletCost.gameObject, 0.6f, null, "BulletCost");

		// The current weapon's icon (ShowCurrentWeaponIcon) and the bar's slots (BindingWeaponIcons copies the icons into them).
		GameObject current = Obj("CurrentWeapon", battleUI.transform);
		ui.weaponIcons = new GameObject[(int)WEAPON_NAME.Laser];
		for (int i = 1; i <= (int)WEAPON_NAME.Laser; i++)
		{
			GameObject icon = Obj("Icon_" + (WEAPON_NAME)i, current.transform, false);
			icon.AddComponent<SpriteText>().Text = ((WEAPON_NAME)i).ToString();
			ui.weaponIcons[i - 1] = icon;
		}
		GameObject bar = Obj("WeaponBar", battleUI.transform);
		ui.weaponBorders = new GameObject[3];
		for (int i = 0; i < 3; i++)
			ui.weaponBorders[i] = Obj("WeaponSlot" + (i + 1), bar.transform);
		ui.weaponBling = Obj("WeaponBling", bar.transform);

		GameObject mode = Obj("Mode", battleUI.transform);
		ui.Objs_GameMode = new GameObject[] { Obj("Mode_Slaughter", mode.transform), Obj("Mode_TimeLimit", mode.transform), Obj("Mode_Defence", mode.transform), Obj("Mode_Boss", mode.transform) };
		ui.Text_ModeDescribe = Text("ModeDescribe", mode.transform);
		ui.Text_ModeProgress = Text("ModeProgress", mode.transform);
		UISlider progress = Make<UISlider>("EnemyProgress", battleUI.transform);
		progress.defaultValue = 1f;
		logic.Silider_EnemyProgress = progress;
		enemies.monsterProgress = progress;
		enemies.Title_WaveNum = Text("WaveTitle", battleUI.transform);
		enemies.Title_WaveNum.gameObject.SetActive(false);
		GameObject finalWave = Obj("FinalWave", battleUI.transform);
		finalWave.AddComponent<SpriteRenderer>();
		enemies.animation = finalWave.AddComponent<SpriteAnimation>();
		enemies.animation.animations = new SpriteAnimationClip[] { Clip("FinalWave", 1.5f) };
		GameObject bossWave = Obj("BossWave", battleUI.transform);
		bossWave.AddComponent<SpriteRenderer>();
		enemies.animation_wave = bossWave.AddComponent<SpriteAnimation>();
		enemies.animation_wave.animations = new SpriteAnimationClip[] { Clip("BossAppear", 1.5f) };
		enemies.animation_wave.clip = enemies.animation_wave.animations[0];

		// Pause, its panel, next wave.
		GameObject pause = Button("Pause", battleUI.transform, logic, "Invoke_Option").gameObject;
		logic.Button_Pause = pause;
		enemies.Button_Pause = pause;
		GameObject pausePanel = Obj("PausePanel", hud);
		Button("Resume", pausePanel.transform, logic, "Invoke_Option");
		Button("Restart", pausePanel.transform, logic, "Invoke_Restart");
		Button("MainMenu", pausePanel.transform, logic, "Invoke_MainMenu");
		logic.Group_PauseUI = pausePanel;
		Button("NextWave", battleUI.transform, logic, "Invoke_CreateNextWave");

		// Game speed (BattleUIManager).
		GameObject managerGo = Obj("BattleUIManager", hud);
		BattleUIManager manager = managerGo.AddComponent<BattleUIManager>();
		manager.m_GameSpeed_01 = Button("Speed1x", battleUI.transform, manager, "Invoke_GameSpeed").gameObject;
		manager.m_GameSpeed_02 = Button("Speed2x", battleUI.transform, manager, "Invoke_GameSpeed").gameObject;
		manager.m_GameSpeed_02.SetActive(false);
		manager.GameSpeedCover = Obj("GameSpeedCover", battleUI.transform, false);
		manager.m_PauseButton = pause;
		manager.m_PauseUI = pausePanel;
		manager.GameGroupRoot = battleUI;
		manager.m_UI = battleUI;
		// The skill bar: CD_Counter, CircleMesh and EffectThunder reach it by its tag.
		manager.SkillGroup = Obj("SkillGroup", go.transform);
		manager.SkillGroup.tag = "SkillUIController";
		manager.SkillGroup.AddComponent<SkillUIController>();
		manager.m_TeachGroup = new GameObject[8];
		for (int i = 0; i < manager.m_TeachGroup.Length; i++)
			manager.m_TeachGroup[i] = Obj("TeachGroup" + i, managerGo.transform, false);
		Fill(manager);

		// Revive: the price in gems, revive or give up; the gem purchase when too few.
		ui.resurgenPanel = Obj("ResurgenPanel", go.transform);
		ui.Text_RebornGem = Text("RebornGem", ui.resurgenPanel.transform);
		Button("Revive", ui.resurgenPanel.transform, ui, "Invoke_ResurgenConfirm");
		Button("GiveUp", ui.resurgenPanel.transform, ui, "Invoke_ResurgenClose");
		ui.Panel_WantToBuyGem = Obj("BuyGemPanel", go.transform);
		Text("BuyGemTip", ui.Panel_WantToBuyGem.transform, "Not enough gems");
		Button("BuyGem", ui.Panel_WantToBuyGem.transform, ui, "Invoke_buyGem");
		ui.Panel_BoughtNBomb = Obj("BuyNBombPanel", go.transform);
		Button("BuyNBomb", ui.Panel_BoughtNBomb.transform, ui, "Invoke_BuyNBomb");
		Button("CloseNBomb", ui.Panel_BoughtNBomb.transform, ui, "Invoke_CloseNBombPanel");
		ui.Anim_GainGold = Anim(ui.Text_Gold.gameObject, 0.4f, null, "GainGold");
		ui.Character_Icons = new GameObject[6];
		for (int i = 0; i < ui.Character_Icons.Length; i++)
			ui.Character_Icons[i] = Obj("Character_" + (CHARACTER)i, battleUI.transform);
		Fill(ui);
		return ui;
	}

	/// <summary>
	/// The failure screen: the picture whose clip ends with AnimationEnd (its AnimationEndCallBack
	/// hands that to GameOverManager), the revive-with-money offer, the tips with their three ways
	/// out, and the touch-to-continue.
	/// </summary>
	static GameOverManager BuildGameOver(Transform parent)
	{
		GameObject go = Obj("GameOverManager", parent);
		GameOverManager gameOver = go.AddComponent<GameOverManager>();
		gameOver.mask = Obj("Mask", go.transform);

		GameObject failed = Obj("Pic_Failed", go.transform);
		Anim(failed, 1.5f, "AnimationEnd", "Failed");
		failed.AddComponent<AnimationEndCallBack>();
		Text("FailedText", failed.transform, "Failed");
		gameOver.Pic_Failed = failed;

		GameObject confirm = Obj("ConfirmPanel", go.transform, false);
		gameOver.confirmPanel = Anim(confirm, 0.3f, null, "ConfirmPop");
		gameOver.describe = Text("Describe", confirm.transform);
		gameOver.needGemNum = Text("NeedGem", confirm.transform);
		Button("ConfirmRevive", confirm.transform, gameOver, "ConfirmCallBack");
		Button("RefuseRevive", confirm.transform, gameOver, "RefuseCallBack");

		GameObject tips = Obj("TipsPanel", go.transform);
		Button("Lottery", tips.transform, gameOver, "Invoke_Lottry");
		Button("Strength", tips.transform, gameOver, "Invoke_Strength");
		Button("Skip", tips.transform, gameOver, "Invoke_Skip");
		gameOver.tipsPanel = tips;
		gameOver.touchScreen = Make<PackedSprite>("TouchScreen", go.transform);
		gameOver.touchScreen.gameObject.AddComponent<BoxCollider>().size = new Vector3(800f, 480f, 1f);
		Text("TouchToContinue", gameOver.touchScreen.transform, "Touch the screen");
		Fill(gameOver);
		return gameOver;
	}

	#endregion
}
