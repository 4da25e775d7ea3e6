/*
 * What the battle adds on top of Battle.cs: the bosses (BossManager.spirits, by BOSS_TYPE - 1,
 * the new bird sharing the bird's prefab) with the bird's hurricane, the drop of boxes during the
 * battle (DropManager), the skill bar under "SkillGroup" (SkillManager with the three element
 * skill slots, the N-bomb button) and the result screen that a victory opens (ResultManager with
 * its reward boxes).
 *
 * A boss prefab plays bossName + Walk / Attack / Dead (the bird also Skill1, the hurricanes, and
 * Skill2, the swoop), with the events its states wait on; its body is tagged Enemy and its head
 * (tagged Head) hands hits on to it (BossHead). The result screen sits beside the battle field
 * (x -1000), where the camera turns when the result opens.
 */
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;
using static SceneKit;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public static partial class Scenes
{
	/// <summary>Where the result screen stands: the camera moves there when it opens (ResultManager.FinishSuccess).</summary>
	const float ResultX = -1000f;

	static partial void BattleExtras(BattleParts parts)
	{
		parts.bosses.spirits = new BossBase[]
		{
			Prefab(() => Boss<UncleZombie>(BOSS_TYPE.Uncle).gameObject).GetComponent<BossBase>(),
			Prefab(() => Bird().gameObject).GetComponent<BossBase>(),
			Prefab(() => Boss<UncleZombie>(BOSS_TYPE.UncleBrother).gameObject).GetComponent<BossBase>(),
			Prefab(() => Boss<UncleZombie>(BOSS_TYPE.FatSon).gameObject).GetComponent<BossBase>(),
			Prefab(() => Boss<UncleZombie>(BOSS_TYPE.FatFather).gameObject).GetComponent<BossBase>(),
			Prefab(() => Boss<UncleZombie>(BOSS_TYPE.ShieldCommander).gameObject).GetComponent<BossBase>(),
			Prefab(() => Boss<UncleZombie>(BOSS_TYPE.HeadBNurse).gameObject).GetComponent<BossBase>(),
		};

		BuildDropManager();
		BuildSkillBar(parts);

		// The N-bomb shakes the camera with its own clip.
		parts.cameraShake.AddClip(new AnimationClip("NBomb", 0.6f));

		parts.logic.m_ResultManager = Prefab(() => ResultScreen().gameObject).GetComponent<ResultManager>();
	}

	#region bosses

	/// <summary>
	/// A boss: body (tagged Enemy, hit by bullets), head (tagged Head, hits count as headshots),
	/// HP bar, and the clips of its states. Walk loops; Attack loops at the fence, striking on
	/// Attack (AttackEnd lets the bird roll for a skill); Dead plays before BossDieMonitor removes it.
	/// </summary>
	static T Boss<T>(BOSS_TYPE type, params SpriteAnimationClip[] skillClips) where T : BossBase
	{
		string bossName = type + "_";
		GameObject go = Obj("Boss_" + type);
		go.tag = "Enemy";
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		SpriteAnimation animation = go.AddComponent<SpriteAnimation>();
		SpriteAnimationClip walk = Clip(bossName + "Walk", 1f);
		walk.wrapMode = WrapMode.Loop;
		SpriteAnimationClip attack = Clip(bossName + "Attack", 1.2f, 0.6f, "Attack", 1.2f, "AttackEnd");
		attack.wrapMode = WrapMode.Loop;
		List<SpriteAnimationClip> clips = new List<SpriteAnimationClip> { walk, attack, Clip(bossName + "Dead", 1.2f) };
		clips.AddRange(skillClips);
		animation.animations = clips.ToArray();
		animation.clip = walk;

		TriggerBox(go, new Vector3(0f, 60f, 0f), new Vector3(90f, 120f, 10f));
		GameObject head = HeadTarget(go, 135f, new Vector3(50f, 40f, 10f));

		GameObject hpGroup = Obj("HP", go.transform, new Vector3(0f, 175f, 0f));
		UIProgressBar hpBar = Obj("BossHpBar", hpGroup.transform).AddComponent<UIProgressBar>();

		T boss = go.AddComponent<T>();
		head.AddComponent<BossHead>().boss = boss;
		boss.bossName = bossName;
		boss.spriteRenderer = renderer;
		boss.spriteAnimation = animation;
		boss.head = head;
		boss.HpBar = hpBar;
		// It stops to strike a little right of the fence.
		boss.attackDistance = 60f;
		return boss;
	}

	/// <summary>
	/// The bird: flies a shadow's height above its row. Skill1 (the hurricanes): Skill raises them,
	/// HurricaneOut sends them to the fence, HurricaneEnd turns the bird back; Skill2 (the swoop):
	/// FlyBegin lifts it, Subduction dives, SubductionEnd strikes the fence. Both end on SkillEnd.
	/// </summary>
	static BirdZombie Bird()
	{
		BirdZombie bird = Boss<BirdZombie>(BOSS_TYPE.Bird,
			Clip("Bird_Skill1", 2.4f, 0.6f, "Skill", 1.2f, "HurricaneOut", 1.8f, "HurricaneEnd", 2.4f, "SkillEnd"),
			Clip("Bird_Skill2", 2f, 0.4f, "FlyBegin", 1f, "Subduction", 1.5f, "SubductionEnd", 2f, "SkillEnd"));
		bird.shadow = Obj("Shadow", bird.transform, new Vector3(0f, -40f, 0f));
		bird.shadow.AddComponent<SpriteRenderer>();
		bird.hurricanePostition = Obj("HurricanePosition", bird.transform, new Vector3(-80f, 0f, 0f));
		bird.hurricane = Prefab(() => HurricanePrefab().gameObject).GetComponent<Hurricane>();
		return bird;
	}

	/// <summary>A hurricane: grows, then rolls to the fence; bullets can shoot it down (tagged Enemy).</summary>
	static Hurricane HurricanePrefab()
	{
		GameObject go = Obj("Hurricane");
		go.tag = "Enemy";
		go.AddComponent<SpriteRenderer>();
		SpriteAnimation animation = go.AddComponent<SpriteAnimation>();
		SpriteAnimationClip spin = Clip("Hurricane", 0.6f);
		spin.wrapMode = WrapMode.Loop;
		animation.animations = new SpriteAnimationClip[] { spin };
		animation.clip = spin;
		TriggerBox(go, new Vector3(0f, 60f, 0f), Vector3.one);
		Hurricane hurricane = go.AddComponent<Hurricane>();
		hurricane.hpBar = Obj("HurricaneHpBar", go.transform, new Vector3(0f, 130f, 0f)).AddComponent<UIProgressBar>();
		return hurricane;
	}

	#endregion

	#region drops

	/// <summary>
	/// The box drop: the drop animation where the enemy fell, then the box flies to the next of four
	/// slots at the top right of the screen.
	/// </summary>
	static void BuildDropManager()
	{
		GameObject go = Obj("DropManager");
		DropManager drops = go.AddComponent<DropManager>();
		GameObject anim = Obj("DropAnimation", go.transform);
		drops.spriteRenderer = anim.AddComponent<SpriteRenderer>();
		drops.dropAnimation = anim.AddComponent<SpriteAnimation>();
		drops.dropAnimation.animations = new SpriteAnimationClip[] { Clip("normal", 0.8f), Clip("silvery", 0.8f), Clip("gold", 0.8f) };
		drops.normalBox = Prefab(() => DropBox("DropBox_Normal", "Normal box"));
		drops.silveryBox = Prefab(() => DropBox("DropBox_Silvery", "Silver box"));
		drops.goldBox = Prefab(() => DropBox("DropBox_Gold", "Gold box"));
		drops.dropBg = Prefab(() => Art("DropBg"));
		drops.positionObjs = new GameObject[4];
		for (int i = 0; i < 4; i++)
			drops.positionObjs[i] = Obj("DropSlot" + (i + 1), go.transform, new Vector3(150f + 50f * i, 200f, 0f));
	}

	static GameObject DropBox(string name, string label)
	{
		GameObject go = Obj(name);
		go.AddComponent<SpriteRenderer>();
		Text("DropBox", go.transform, label);
		return go;
	}

	#endregion

	#region skill bar

	/// <summary>
	/// The skill bar: three element-skill slots (Skill_01 to Skill_03, each a WeaponSkillUI with its
	/// cooldown bars) on SkillManager, and the N-bomb button with its stock and cooldown.
	/// </summary>
	static void BuildSkillBar(BattleParts parts)
	{
		Transform bar = parts.skillGroup.transform;
		SkillManager skills = parts.skillGroup.AddComponent<SkillManager>();
		skills.skillUIs = new WeaponSkillUI[3];
		for (int i = 0; i < 3; i++)
		{
			string slot = "Skill_0" + (i + 1);
			GameObject go = Obj("SkillSlot_0" + (i + 1), bar, new Vector3(120f + 80f * i, -200f, 0f));
			Button(slot, go.transform, skills, "Invoke_" + slot);
			WeaponSkillUI ui = go.AddComponent<WeaponSkillUI>();
			ui.cd_progressBar = Obj(slot + "_CD", go.transform).AddComponent<UIProgressBar>();
			ui.mask_progressBar = Obj(slot + "_Mask", go.transform).AddComponent<UIProgressBar>();
			ui.Bling = Art(slot + "_Ready", go.transform);
			ui.Text_skillName = Text(slot + "_Name", go.transform);
			ui.SkillDescribe = Obj(slot + "_Buff", go.transform);
			ui.des_progressBar = Obj(slot + "_BuffTime", ui.SkillDescribe.transform).AddComponent<UIProgressBar>();
			ui.buffEffect = Text(slot + "_BuffText", ui.SkillDescribe.transform);
			GameObject active = Obj(slot + "_Active", go.transform);
			active.AddComponent<SpriteRenderer>();
			ui.activeAnim = active.AddComponent<SpriteAnimation>();
			ui.activeAnim.animations = new SpriteAnimationClip[] { Clip("skillUIAnimation", 0.5f) };
			ui.fence = parts.fence;
			// The slot's looks (the tap goes to the button above).
			ui.skillBtn = Obj(slot + "_Btn", go.transform).AddComponent<UIStateToggleBtn>();
			ui.skillIconBtn = Obj(slot + "_Icon", go.transform).AddComponent<UIStateToggleBtn>();
			ui.skillBtn.enabled = ui.skillIconBtn.enabled = false;
			Fill(ui);
			skills.skillUIs[i] = ui;
		}

		GameObject bomb = Obj("NBombSkill", bar, new Vector3(360f, -200f, 0f));
		NBombSkill nbomb = bomb.AddComponent<NBombSkill>();
		Button("NBomb", bomb.transform, nbomb, "Invoke_Release");
		nbomb.cdBar = Obj("NBombCD", bomb.transform).AddComponent<UIProgressBar>();
		nbomb.numText = Text("NBombNum", bomb.transform);
		nbomb.BombNumLimitTip = Obj("NBombLimitTip", bomb.transform, false);
		Text("NBombLimitText", nbomb.BombNumLimitTip.transform, "Only 3 bombs in survival");
		nbomb.waring = AudioClip.Create("NBombWarning", 0.3f);
		nbomb.explode = AudioClip.Create("NBombExplode", 1f);
		Fill(nbomb);
		skills.NBomb = nbomb;
	}

	#endregion

	#region result

	/// <summary>
	/// The victory screen. Dark_Bg with the victory picture shows first; then Root_ResultUI: the
	/// stage coins counting into the purse, the exp bar with the exp gained and still needed, the
	/// level-up panel, the combo coins, the reward boxes (one per drop, opened in turn), the gem
	/// panel of every third stage, and the touch that leads back to the menu. The double-reward
	/// panel and texts show only with a double-reward charge.
	/// </summary>
	static ResultManager ResultScreen()
	{
		GameObject go = Obj("ResultManager");
		go.transform.position = new Vector3(ResultX, 0f, 0f);
		ResultManager result = go.AddComponent<ResultManager>();
		result.Time_VictoryShow = 2.5f;
		result.FPS = 30f;
		result.valueIncreaseTime = 2f;
		result.levelUpShowPosition = new float[] { 40f, 0f, -40f };

		result.Dark_Bg = Art("Dark_Bg", go.transform);
		result.Dark_Bg.SetActive(false);
		GameObject victory = Obj("Pic_Victory", result.Dark_Bg.transform);
		victory.AddComponent<SpriteRenderer>();
		result.Pic_Victory = victory.AddComponent<SpriteAnimation>();
		result.Pic_Victory.animations = new SpriteAnimationClip[] { Clip("Victory", 2.5f) };
		Text("VictoryText", victory.transform, "Victory");

		Transform root = Obj("Root_ResultUI", go.transform, false).transform;
		result.Root_ResultUI = root.gameObject;
		FieldsUnder(result, root, "Text_GainCoins", "Text_PackageCoins", "Text_GetExp", "Bar_EXP");
		result.GetExpAnimation = Art("GetExpAnimation", root).GetComponent<Animation>();
		result.Obj_NeedExp = Obj("Obj_NeedExp", root);
		result.Text_NeedExp = Text("Text_NeedExp", result.Obj_NeedExp.transform);
		result.obj_Combo = Obj("obj_Combo", root);
		result.Text_ComboBonus = Text("Text_ComboBonus", result.obj_Combo.transform);
		FieldsUnder(result, root, "Add_Pic", "Text_Extra_GainCoins", "Text_Extra_Exp");

		// The level-up panel: its texts stay blank until a level-up fills them.
		Transform levelUp = Art("LevelUpPanel", root).transform;
		result.LevelUpPanel = levelUp.GetComponent<Animation>();
		result.Text_levelup = Text("Text_levelup", levelUp);
		result.ap = Obj("ap", levelUp, false);
		result.UP_ap = Text("UP_ap", result.ap.transform);
		result.angry = Obj("angry", levelUp, false);
		result.UP_angry = Text("UP_angry", result.angry.transform);
		result.package = Obj("package", levelUp, false);
		result.UP_package = Text("UP_package", result.package.transform);

		Transform gemPanel = Art("GetGemPanel", root).transform;
		result.GetGemPanel = gemPanel.GetComponent<Animation>();
		result.obj_GetGemText = Obj("obj_GetGemText", gemPanel, false);
		result.Gem_num = Text("Gem_num", result.obj_GetGemText.transform);
		result.text_TutorialGemAward = Text("text_TutorialGemAward", gemPanel);

		Transform reward = Art("RewardPanel", root).transform;
		reward.gameObject.SetActive(false);
		result.RewardPanel = reward.GetComponent<Animation>();
		FieldsUnder(result, reward, "Text_RewardNUm", "Text_RewardEXPPanel", "Text_RewardCoinPanel");

		// The touch that goes on (a tap anywhere; `tap TouchScreen` touches it).
		result.TouchScreen = Make<PackedSprite>("TouchScreen", root);
		result.TouchScreen.gameObject.AddComponent<BoxCollider>().size = new Vector3(800f, 480f, 1f);
		Text("TouchToContinue", result.TouchScreen.transform, "Touch the screen");

		GameObject item = Prefab(() => BoxItem());
		result.normalBox = Prefab(() => RewardBox("NormalBox", "Normal box", item));
		result.silveryBox = Prefab(() => RewardBox("SilveryBox", "Silver box", item));
		result.goldBox = Prefab(() => RewardBox("GoldBox", "Gold box", item));
		Fill(result);
		return result;
	}

	/// <summary>
	/// A reward box: its opening clip calls AnimationCallback at the end, which shows what it held
	/// (the amount of coins or friend points in its texts, and a copy of Item).
	/// </summary>
	static GameObject RewardBox(string name, string label, GameObject item)
	{
		GameObject go = Obj(name);
		go.AddComponent<MeshRenderer>();
		Animation open = Anim(go, 1f, "AnimationCallback", "BoxOpen");
		Text("BoxLabel", go.transform, label);
		OpenBoxListener box = go.AddComponent<OpenBoxListener>();
		box.animation = open;
		box.sprite = Art("Opened", go.transform);
		box.Item = item;
		box.itemAnimation = Art("ItemShow", go.transform).GetComponent<Animation>();
		box.coins = Text("BoxCoins", go.transform);
		box.friendValue = Text("BoxFriendValue", go.transform);
		return go;
	}

	/// <summary>What an opened box shows, by child index: 1 a gem, 2 coins or friend points, 3 a weapon or material (its rarity's animation).</summary>
	static GameObject BoxItem()
	{
		GameObject go = Obj("BoxItem");
		Obj("ItemNone", go.transform);
		Text("ItemGem", Obj("Gem", go.transform).transform, "Gem");
		Text("ItemCoins", Obj("Coins", go.transform).transform, "Coins");
		PackedSprite weapon = Make<PackedSprite>("Weapon", go.transform);
		Text("ItemWeapon", weapon.transform, "Item");
		return go;
	}

	#endregion
}
