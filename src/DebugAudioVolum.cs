/*
 * Keeps a table of volume multipliers, one public float per music track or sound effect, and
 * serves them to other scripts through a static singleton that Awake sets. Callers pass a clip
 * name to MusicVolumUpdate or AudioVolumUpdate, which compare it against fixed string keys and
 * return the matching field. Names that match no key get 0.5 from AudioVolumUpdate. When
 * isDebugVolum is on, OnGUI draws a draggable window with a +/- button pair for every value. Each
 * press moves the value by 0.1 and clamps it to the range 0 to 1. The two music pairs also call
 * AudioManager.m_pIns.TestMusicVolum so the new music level can be applied right away.
 */
using UnityEngine;

public class DebugAudioVolum : MonoBehaviour {
	/// <summary>
	/// Only controls whether OnGUI draws the tuning window; MusicVolumUpdate and AudioVolumUpdate
	/// return the stored values whether this is true or false.
	/// </summary>
	public bool isDebugVolum=false;
	public string str_Weapon = "************Start Weapon*********************";
	public string str_Weapon1 = "************End Weapon*********************";

	/// <summary>
	/// BeginScrollView returns the new offset, which is stored here between GUI passes; without
	/// storing it the list would jump back to the top every frame.
	/// </summary>
	Vector2 scrollPos;//滚动条的坐标

	/// <summary>
	/// The window starts at the top-left corner, 520 wide and 420 tall; OnGUI stores GUI.Window's
	/// returned rect back here so a drag survives to the next frame.
	/// </summary>
	Rect windowPos = new Rect(0, 0, 520, 420);


	/// <summary>
	/// Read only by MusicVolumUpdate: musicVolum_Battle for the key "Battle" and musicVolum_Boss
	/// for any other key. Like every public float here, each starts at 0 unless it is set in the
	/// Inspector.
	/// </summary>
	public float musicVolum_Boss,musicVolum_Battle;
	//battle
#region Weapon
	public float BossSkill,Combo,DropBox,EnemyAttack,Final_Wave,GameOver,HeadShot,Hit_HighDamage,Hit_LowDamage,
	Hit_LowDamage_02,Hit_NormalDamage,Recover,Shout_01,Victory,WeaponSwitch;
	/// <summary>
	/// Skill sound multipliers; the window lists them under the "Skill" box.
	/// </summary>
	public float CD,Fire,Ice,Wind;
	/// <summary>
	/// Weapon sound multipliers. Several lookup keys differ from these field names:
	/// sound_Assault_Rifles is found by "sound-Assault Rifles", with a hyphen and a space, not by
	/// its own name.
	/// </summary>
	public float BigWeaponReload,Desert_Eagle,SmallWeaponReload,sound_Assault_Rifles,sound_Assault_Rifles_Loading,sound_Handguns,sound_Handguns_Loading,
	sound_Machine_Guns,sound_Machine_Guns_Loading,sound_Shotguns,sound_Shotguns_Loading,Sniper_rifle,Sniper_1stAttack,Sniper_2ndAttack,Sniper_2ndAttackB;
	#endregion
	#region Common
	/// <summary>
	/// Listed under the "Common" box in the window.
	/// </summary>
	public float Back,Select,Text,TextType;
	/// <summary>
	/// Listed under the "Equip" box.
	/// </summary>
	public float EnhancedSuccess,SelectCard;
	/// <summary>
	/// BoxShake, CloseDoor, ShowCards and Locked appear under "Lottery", but BoxOpen is drawn under
	/// "Result" even though it is declared on this line.
	/// </summary>
	public float BoxShake,CloseDoor,ShowCards,Locked,BoxOpen;
	/// <summary>
	/// Listed under the "Result" box together with BoxOpen.
	/// </summary>
	public float ExpAdd,GoldAdd,LevelUp;
	/// <summary>
	/// Listed under the "Shop" box.
	/// </summary>
	public float GainGems,GainGold,SpendGold;
	#endregion
	/// <summary>
	/// Holds the last instance whose Awake ran. It stays null until then, so code reading it
	/// earlier gets null. With two instances, the later Awake replaces the earlier one.
	/// </summary>
	public static DebugAudioVolum singleton=null;
	void Awake(){
		// Unity calls Awake on the objects in a scene before any of their Start methods, so
		// scripts that read singleton in Start find it already set.
		singleton=this;
	}
	// Use this for initialization
	void Start () {
	}


	/// <summary>
	/// Default 0.5, editable in the Inspector; the debug window has no buttons for it.
	/// </summary>
	public float friendVolumeCoefficient=0.5f;
	/// <summary>
	/// 获取友方攻击音量倍数
	/// </summary>
	/// <returns>The friend volum coefficient.</returns>
	public float GetFriendVolumCoefficient(){
		// Returned as is, with no clamping, so an Inspector value outside 0 to 1 reaches the
		// caller unchanged.
		return friendVolumeCoefficient;
	}
	/// <summary>
	/// 更新音量  音乐
	/// </summary>
	/// <param name="_name">Name.</param>
	public float MusicVolumUpdate(string _name){
		// Exact, case-sensitive comparison. "Battle" gives the battle volume. "battle", "Boss",
		// any other string and null all fall through to musicVolum_Boss.
		if (_name == "Battle") {
			return musicVolum_Battle;
		} else {
			return musicVolum_Boss;
		}
	}
	/// <summary>
	/// 更新音量   音效
	/// </summary>
	/// <param name="_name">Name.</param>
	public float AudioVolumUpdate(string _name){
		// The branches are tested in order and the first equal key wins. A null name matches none
		// of them and ends in the 0.5 fallback, with no exception. Each key is a literal clip
		// name, so a caller must pass the exact spelling used here.
		if (_name == "Desert_Eagle") {
			return Desert_Eagle;
		}else if(_name=="BigWeaponReload"){
			return BigWeaponReload;
		}
			else if(_name=="SmallWeaponReload"){
			return SmallWeaponReload;
		}else if(_name=="sound-Assault Rifles"){
			return sound_Assault_Rifles;
		}else if(_name=="sound-Assault Rifles Loading"){
			return sound_Assault_Rifles_Loading;
		}else if(_name=="sound-Handguns"){
			return sound_Handguns;
		}else if(_name=="sound-Handguns Loading"){
			return sound_Handguns_Loading;
		}else if(_name=="sound-Machine Guns"){
			return sound_Machine_Guns;
		}else if(_name=="sound-Machine Guns Loading"){
			return sound_Machine_Guns_Loading;
		}else if(_name=="sound-Shotguns"){
			return sound_Shotguns;
		}else if(_name=="sound-Shotguns Loading"){
			return sound_Shotguns_Loading;
		}else if(_name=="Sniper_rifle"){
			return Sniper_rifle;
		}else if(_name=="Sniper_1stAttack"){
			return Sniper_1stAttack;
		}else if(_name=="Sniper_2ndAttack"){
			return Sniper_2ndAttack;
		}else if(_name=="Sniper_2ndAttackB"){
			return Sniper_2ndAttackB;
		}else if(_name=="CD"){
				return CD;
		}else if(_name=="Fire"){
			return Fire;
		}else if(_name=="Ice"){
			return Ice;
		}else if(_name=="Wind"){
			return Wind;
		}else if(_name=="BossSkill"){
			return BossSkill;
		}else if(_name=="Combo"){
			return Combo;
		}else if(_name=="DropBox"){
			return DropBox;
		}else if(_name=="EnemyAttack"){
			return EnemyAttack;
		}else if(_name=="Final Wave"){
			return Final_Wave;
		}else if(_name=="GameOver"){
			return GameOver;
		}else if(_name=="HeadShot"){
			return HeadShot;
		}else if(_name=="Hit_HighDamage"){
			return Hit_HighDamage;
		}else if(_name=="Hit_LowDamage"){
			return Hit_LowDamage;
		}else if(_name=="Hit_LowDamage_02"){
			return Hit_LowDamage_02;
		}else if(_name=="Hit_NormalDamage"){
			return Hit_NormalDamage;
		}else if(_name=="Recover"){
			return Recover;
		}else if(_name=="Shout_01"){
			return Shout_01;
		}else if(_name=="Victory"){
			return Victory;
		} else if(_name=="WeaponSwitch"){
			return WeaponSwitch;
		}else if(_name=="Back"){
			return Back;
		}else if(_name=="Select"){
			return Select;
		}else if(_name=="Text"){
			return Text;
		}else if(_name=="TextType"){
			return TextType;
		}else if(_name=="EnhancedSuccess"){
			return EnhancedSuccess;
		}else if(_name=="SelectCard"){
			return SelectCard;
		}else if(_name=="BoxShake"){
			return BoxShake;
		}else if(_name=="CloseDoor"){
			return CloseDoor;
		}else if(_name=="ShowCards"){
			return ShowCards;
		}else if(_name=="Locked"){
			return Locked;
		}else if(_name=="BoxOpen"){
			return BoxOpen;
		}else if(_name=="ExpAdd"){
			return ExpAdd;
		}else if(_name=="GoldAdd"){
			return GoldAdd;
		}else if(_name=="LevelUp"){
			return LevelUp;
		}else if(_name=="GainGems"){
			return GainGems;
		}else if(_name=="GainGold"){
			return GainGold;
		}else if(_name=="SpendGold"){
			return SpendGold;
		}else{
			// The fallback for any name not listed above. Example: "Hit_LowDamage_03" matches
			// nothing and returns 0.5, so the sound plays at half level with no error or warning.
			return 0.5f;
		}
	}
	void SaveVolum () {
	}
	private void OnGUI(){
		// Unity can call OnGUI several times per frame, for layout and then repaint, so this check
		// runs on each of those calls and keeps the window hidden while the flag is off.
		if (!isDebugVolum)
			return;
		// The tint applies to GUI drawn after this point, including the window frame.
		GUI.color = Color.yellow;

		// Window id 0 identifies this window to Unity's GUI; it must differ from the id of any
		// other GUI.Window drawn at the same time. The returned rect carries the drag position.
		windowPos= GUI.Window (0,windowPos, HandleMyWindow, "Music or Audio");
	}



	/// <summary>
	/// The window callback; _id is not used. Every control follows the same pattern: "+" adds 0.1
	/// and caps at 1, "-" subtracts 0.1 and floors at 0. Example: 0.95 plus one press gives 1.05,
	/// which the check sets to exactly 1. Repeated 0.1 steps build up float rounding, so labels can
	/// show values such as 0.3000001 instead of 0.3.
	/// </summary>
	public void HandleMyWindow(int _id) {
		// Sets the yellow tint again for the controls drawn inside the window.
		GUI.color = Color.yellow;
		// The music controls use fixed Rects rather than GUILayout, so they sit at set spots above
		// the layout area that starts at y=100.
		if (GUI.Button (new Rect (10, 20, 100, 40), "Music_Battle +")) {
			musicVolum_Battle += 0.1f;
			if (musicVolum_Battle >= 1f) {
				musicVolum_Battle = 1f;
			}
			// Passes the same "Battle" key that MusicVolumUpdate compares against, so the value
			// just changed is the one that key reads.
			AudioManager.m_pIns.TestMusicVolum ("Battle");
		}

		if (GUI.Button (new Rect (120, 20, 100, 40), "Music_Battle -")) {
			musicVolum_Battle -= 0.1f;
			// The test is <= rather than ==. Float rounding can leave a small positive or negative
			// remainder, and this check turns any negative result into exactly 0.
			if (musicVolum_Battle <= 0f) {
				musicVolum_Battle = 0f;
			}
			AudioManager.m_pIns.TestMusicVolum ("Battle");
		}
		GUI.Label (new Rect (10, 60, 150, 50), "Music_Battle: "+musicVolum_Battle);
		if (GUI.Button (new Rect (230, 20, 100, 40), "Music_Boss +")) {
			musicVolum_Boss += 0.1f;
			if (musicVolum_Boss >= 1f) {
				musicVolum_Boss = 1f;
			}
			// Passes "Boss", which MusicVolumUpdate sends to its else branch and so to
			// musicVolum_Boss.
			AudioManager.m_pIns.TestMusicVolum ("Boss");
		}

		if (GUI.Button (new Rect (340, 20, 100, 40), "Music_Boss -")) {
			musicVolum_Boss -= 0.1f;
			if (musicVolum_Boss <= 0f) {
				musicVolum_Boss = 0f;
			}
			AudioManager.m_pIns.TestMusicVolum ("Boss");
		}
		GUI.Label (new Rect (250, 60, 150, 50), "Music_Boss: "+musicVolum_Boss);
		// The layout area begins at y=100 so it starts under the fixed music labels at y=60.
		// BeginArea and EndArea must stay paired; EndArea is the last layout call in this method.
		GUILayout.BeginArea(new Rect(10,100,800,400));
		// The scroll view is 500 by 350 and holds every sound-effect row below. It is closed by
		// EndScrollView before EndArea, the reverse of the order in which the two were opened.
		scrollPos = GUILayout.BeginScrollView (scrollPos, GUILayout.Width (500), GUILayout.Height (350));



		// Each Box here only serves as a labelled section header between groups of rows.
		GUILayout.Box ("Weapon", GUILayout.Width (500), GUILayout.Height (200));
		GUILayout.BeginHorizontal ();
		// Unlike the music buttons, the sound-effect buttons only change the field. Nothing is
		// played or sent on; the new value takes effect where other code next calls
		// AudioVolumUpdate with this sound's key.
		if (GUILayout.Button ("Desert_Eagle+", GUILayout.MaxWidth(150), GUILayout.MinHeight(40))) {
			Desert_Eagle += 0.1f;
			if (Desert_Eagle >= 1f) {
				Desert_Eagle = 1f;
			}
		}

		if (GUILayout.Button ("Desert_Eagle-", GUILayout.MaxWidth(150), GUILayout.MinHeight(40))) {
			Desert_Eagle -= 0.1f;
			if (Desert_Eagle <= 0f) {
				Desert_Eagle = 0f;
			}
		}
		// Each BeginHorizontal needs its EndHorizontal before the value label, so the label goes
		// on its own row under the button pair.
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Desert_Eagle: "+Desert_Eagle);

		GUILayout.BeginHorizontal ();
		if (GUILayout.Button ("BigWeaponReload+", GUILayout.MaxWidth(150), GUILayout.MinHeight(40))) {
			BigWeaponReload += 0.1f;
			if (BigWeaponReload >= 1f) {
				BigWeaponReload = 1f;
			}
		}

		if (GUILayout.Button ("BigWeaponReload-", GUILayout.MaxWidth(150), GUILayout.MinHeight(40))) {
			BigWeaponReload -= 0.1f;
			if (BigWeaponReload <= 0f) {
				BigWeaponReload = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("BigWeaponReload: "+BigWeaponReload);

		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("SmallWeaponReload+", GUILayout.MaxWidth(150), GUILayout.MinHeight(40))) {
			SmallWeaponReload += 0.1f;
			if (SmallWeaponReload >= 1f) {
				SmallWeaponReload = 1f;
			}
		}
		if (GUILayout.Button ("SmallWeaponReload-", GUILayout.MaxWidth(150), GUILayout.MinHeight(40))) {
			SmallWeaponReload -= 0.1f;
			if (SmallWeaponReload <= 0f) {
				SmallWeaponReload = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("SmallWeaponReload: "+SmallWeaponReload);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("sound_Assault_Rifles+", GUILayout.MaxWidth(150), GUILayout.MinHeight(40))) {
			sound_Assault_Rifles += 0.1f;
			if (sound_Assault_Rifles >= 1f) {
				sound_Assault_Rifles = 1f;
			}
		}
		if (GUILayout.Button ("sound_Assault_Rifles-", GUILayout.MaxWidth(150), GUILayout.MinHeight(40))) {
			sound_Assault_Rifles -= 0.1f;
			if (sound_Assault_Rifles <= 0f) {
				sound_Assault_Rifles = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("sound_Assault_Rifles: "+sound_Assault_Rifles);
		GUILayout.BeginHorizontal ();
		// These longer button texts get a MaxWidth of 200, compared with 150 for the first four
		// weapon rows.
		if(GUILayout.Button("sound_Assault_Rifles_Loading+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Assault_Rifles_Loading += 0.1f;
			if (sound_Assault_Rifles_Loading >= 1f) {
				sound_Assault_Rifles_Loading = 1f;
			}
		}
		if (GUILayout.Button ("sound_Assault_Rifles_Loading-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Assault_Rifles_Loading -= 0.1f;
			if (sound_Assault_Rifles_Loading <= 0f) {
				sound_Assault_Rifles_Loading = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("sound_Assault_Rifles_Loading: "+sound_Assault_Rifles_Loading);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("sound_Handguns+", GUILayout.MaxWidth(150), GUILayout.MinHeight(40))) {
			sound_Handguns += 0.1f;
			if (sound_Handguns >= 1f) {
				sound_Handguns = 1f;
			}
		}
		if (GUILayout.Button ("sound_Handguns-", GUILayout.MaxWidth(150), GUILayout.MinHeight(40))) {
			sound_Handguns -= 0.1f;
			if (sound_Handguns <= 0f) {
				sound_Handguns = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("sound_Handguns: "+sound_Handguns);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("sound_Handguns_Loading+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Handguns_Loading += 0.1f;
			if (sound_Handguns_Loading >= 1f) {
				sound_Handguns_Loading = 1f;
			}
		}
		if (GUILayout.Button ("sound_Handguns_Loading-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Handguns_Loading -= 0.1f;
			if (sound_Handguns_Loading <= 0f) {
				sound_Handguns_Loading = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("sound_Handguns_Loading: "+sound_Handguns_Loading);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("sound_Machine_Guns+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Machine_Guns += 0.1f;
			if (sound_Machine_Guns >= 1f) {
				sound_Machine_Guns = 1f;
			}
		}
		if (GUILayout.Button ("sound_Machine_Guns-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Machine_Guns -= 0.1f;
			if (sound_Machine_Guns <= 0f) {
				sound_Machine_Guns = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("sound_Machine_Guns: "+sound_Machine_Guns);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("sound_Machine_Guns_Loading+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Machine_Guns_Loading += 0.1f;
			if (sound_Machine_Guns_Loading >= 1f) {
				sound_Machine_Guns_Loading = 1f;
			}
		}
		if (GUILayout.Button ("sound_Machine_Guns_Loading-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Machine_Guns_Loading -= 0.1f;
			if (sound_Machine_Guns_Loading <= 0f) {
				sound_Machine_Guns_Loading = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("sound_Machine_Guns_Loading: "+sound_Machine_Guns_Loading);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("sound_Shotguns+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Shotguns += 0.1f;
			if (sound_Shotguns >= 1f) {
				sound_Shotguns = 1f;
			}
		}
		if (GUILayout.Button ("sound_Shotguns-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Shotguns -= 0.1f;
			if (sound_Shotguns <= 0f) {
				sound_Shotguns = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("sound_Shotguns: "+sound_Shotguns);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("sound_Shotguns_Loading+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Shotguns_Loading += 0.1f;
			if (sound_Shotguns_Loading >= 1f) {
				sound_Shotguns_Loading = 1f;
			}
		}
		if (GUILayout.Button ("sound_Shotguns_Loading-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			sound_Shotguns_Loading -= 0.1f;
			if (sound_Shotguns_Loading <= 0f) {
				sound_Shotguns_Loading = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("sound_Shotguns_Loading: "+sound_Shotguns_Loading);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Sniper_rifle+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Sniper_rifle += 0.1f;
			if (Sniper_rifle >= 1f) {
				Sniper_rifle = 1f;
			}
		}
		if (GUILayout.Button ("Sniper_rifle-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Sniper_rifle -= 0.1f;
			if (Sniper_rifle <= 0f) {
				Sniper_rifle = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Sniper_rifle: "+Sniper_rifle);
		GUILayout.BeginHorizontal ();
		if (GUILayout.Button ("Sniper_1stAttack+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Sniper_1stAttack += 0.1f;
			if (Sniper_1stAttack >= 1f) {
				Sniper_1stAttack = 1f;
			}
		}
		if (GUILayout.Button ("Sniper_1stAttack-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Sniper_1stAttack -= 0.1f;
			if (Sniper_1stAttack <= 0f) {
				Sniper_1stAttack = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Sniper_1stAttack: "+Sniper_1stAttack);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Sniper_2ndAttack+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Sniper_2ndAttack += 0.1f;
			if (Sniper_2ndAttack >= 1f) {
				Sniper_2ndAttack = 1f;
			}
		}
		if (GUILayout.Button ("Sniper_2ndAttack-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Sniper_2ndAttack -= 0.1f;
			if (Sniper_2ndAttack <= 0f) {
				Sniper_2ndAttack = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Sniper_2ndAttack: "+Sniper_2ndAttack);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Sniper_2ndAttackB+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Sniper_2ndAttackB += 0.1f;
			if (Sniper_2ndAttackB >= 1f) {
				Sniper_2ndAttackB = 1f;
			}
		}
		if (GUILayout.Button ("Sniper_2ndAttackB-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Sniper_2ndAttackB -= 0.1f;
			if (Sniper_2ndAttackB <= 0f) {
				Sniper_2ndAttackB = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Sniper_2ndAttackB: "+Sniper_2ndAttackB);

		// The Battle group covers BossSkill through WeaponSwitch. It uses MaxWidth/MinHeight for
		// the box, where the Weapon header above used a fixed Width/Height.
		GUILayout.Box ("Battle", GUILayout.MaxWidth(500), GUILayout.MinHeight(200));
		GUILayout.BeginHorizontal ();
		if (GUILayout.Button ("BossSkill+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			BossSkill += 0.1f;
			if (BossSkill >= 1f) {
				BossSkill = 1f;
			}
		}
		if (GUILayout.Button ("BossSkill-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			BossSkill -= 0.1f;
			if (BossSkill <= 0f) {
				BossSkill = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("BossSkill: "+BossSkill);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Combo+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Combo += 0.1f;
			if (Combo >= 1f) {
				Combo = 1f;
			}
		}
		if (GUILayout.Button ("Combo-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Combo -= 0.1f;
			if (Combo <= 0f) {
				Combo = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Combo: "+Combo);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("DropBox+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			DropBox += 0.1f;
			if (DropBox >= 1f) {
				DropBox = 1f;
			}
		}
		if (GUILayout.Button ("DropBox-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			DropBox -= 0.1f;
			if (DropBox <= 0f) {
				DropBox = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("DropBox: "+DropBox);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("EnemyAttack+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			EnemyAttack += 0.1f;
			if (EnemyAttack >= 1f) {
				EnemyAttack = 1f;
			}
		}
		if (GUILayout.Button ("EnemyAttack-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			EnemyAttack -= 0.1f;
			if (EnemyAttack <= 0f) {
				EnemyAttack = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("EnemyAttack: "+EnemyAttack);
		GUILayout.BeginHorizontal ();
		// The button text uses an underscore, but AudioVolumUpdate finds this field through the
		// key "Final Wave".
		if(GUILayout.Button("Final_Wave+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Final_Wave += 0.1f;
			if (Final_Wave >= 1f) {
				Final_Wave = 1f;
			}
		}
		if (GUILayout.Button ("Final_Wave-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Final_Wave -= 0.1f;
			if (Final_Wave <= 0f) {
				Final_Wave = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Final_Wave: "+Final_Wave);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("GameOver+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			GameOver += 0.1f;
			if (GameOver >= 1f) {
				GameOver = 1f;
			}
		}
		if (GUILayout.Button ("GameOver-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			GameOver -= 0.1f;
			if (GameOver <= 0f) {
				GameOver = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("GameOver: "+GameOver);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("HeadShot+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			HeadShot += 0.1f;
			if (HeadShot >= 1f) {
				HeadShot = 1f;
			}
		}
		if (GUILayout.Button ("HeadShot-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			HeadShot -= 0.1f;
			if (HeadShot <= 0f) {
				HeadShot = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("HeadShot: "+HeadShot);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Hit_HighDamage+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Hit_HighDamage += 0.1f;
			if (Hit_HighDamage >= 1f) {
				Hit_HighDamage = 1f;
			}
		}
		if (GUILayout.Button ("Hit_HighDamage-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Hit_HighDamage -= 0.1f;
			if (Hit_HighDamage <= 0f) {
				Hit_HighDamage = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Hit_HighDamage: "+Hit_HighDamage);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Hit_LowDamage+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Hit_LowDamage += 0.1f;
			if (Hit_LowDamage >= 1f) {
				Hit_LowDamage = 1f;
			}
		}
		if (GUILayout.Button ("Hit_LowDamage-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Hit_LowDamage -= 0.1f;
			if (Hit_LowDamage <= 0f) {
				Hit_LowDamage = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Hit_LowDamage: "+Hit_LowDamage);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Hit_LowDamage_02+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Hit_LowDamage_02 += 0.1f;
			if (Hit_LowDamage_02 >= 1f) {
				Hit_LowDamage_02 = 1f;
			}
		}
		if (GUILayout.Button ("Hit_LowDamage_02-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Hit_LowDamage_02 -= 0.1f;
			if (Hit_LowDamage_02 <= 0f) {
				Hit_LowDamage_02 = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Hit_LowDamage_02: "+Hit_LowDamage_02);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Hit_NormalDamage+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Hit_NormalDamage += 0.1f;
			if (Hit_NormalDamage >= 1f) {
				Hit_NormalDamage = 1f;
			}
		}
		if (GUILayout.Button ("Hit_NormalDamage-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Hit_NormalDamage -= 0.1f;
			if (Hit_NormalDamage <= 0f) {
				Hit_NormalDamage = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Hit_NormalDamage: "+Hit_NormalDamage);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Recover+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Recover += 0.1f;
			if (Recover >= 1f) {
				Recover = 1f;
			}
		}
		if (GUILayout.Button ("Recover-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Recover -= 0.1f;
			if (Recover <= 0f) {
				Recover = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Recover: "+Recover);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Shout_01+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Shout_01 += 0.1f;
			if (Shout_01 >= 1f) {
				Shout_01 = 1f;
			}
		}
		if (GUILayout.Button ("Shout_01-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Shout_01 -= 0.1f;
			if (Shout_01 <= 0f) {
				Shout_01 = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Shout_01: "+Shout_01);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Victory+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Victory += 0.1f;
			if (Victory >= 1f) {
				Victory = 1f;
			}
		}
		if (GUILayout.Button ("Victory-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Victory -= 0.1f;
			if (Victory <= 0f) {
				Victory = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Victory: "+Victory);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("WeaponSwitch+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			WeaponSwitch += 0.1f;
			if (WeaponSwitch >= 1f) {
				WeaponSwitch = 1f;
			}
		}
		if (GUILayout.Button ("WeaponSwitch-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			WeaponSwitch -= 0.1f;
			if (WeaponSwitch <= 0f) {
				WeaponSwitch = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("WeaponSwitch: "+WeaponSwitch);

		// The Skill group adjusts CD, Fire, Ice and Wind.
		GUILayout.Box ("Skill", GUILayout.MaxWidth(500), GUILayout.MinHeight(200));
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("CD+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			CD += 0.1f;
			if (CD >= 1f) {
				CD = 1f;
			}
		}
		if (GUILayout.Button ("CD-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			CD -= 0.1f;
			if (CD <= 0f) {
				CD = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("CD: "+CD);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Fire+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Fire += 0.1f;
			if (Fire >= 1f) {
				Fire = 1f;
			}
		}
		if (GUILayout.Button ("Fire-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Fire -= 0.1f;
			if (Fire <= 0f) {
				Fire = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Fire: "+Fire);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Ice+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Ice += 0.1f;
			if (Ice >= 1f) {
				Ice = 1f;
			}
		}
		if (GUILayout.Button ("Ice-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Ice -= 0.1f;
			if (Ice <= 0f) {
				Ice = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Ice: "+Ice);
		GUILayout.BeginHorizontal ();
		if (GUILayout.Button ("Wind+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Wind += 0.1f;
			if (Wind >= 1f) {
				Wind = 1f;
			}
		}
		if (GUILayout.Button ("Wind-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Wind -= 0.1f;
			if (Wind <= 0f) {
				Wind = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Wind: "+Wind);

		// The Common group adjusts Back, Select, Text and TextType.
		GUILayout.Box ("Common", GUILayout.MaxWidth(500), GUILayout.MinHeight(200));
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Back+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Back += 0.1f;
			if (Back >= 1f) {
				Back = 1f;
			}
		}
		if (GUILayout.Button ("Back-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Back -= 0.1f;
			if (Back <= 0f) {
				Back = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Back: "+Back);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Select+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Select += 0.1f;
			if (Select >= 1f) {
				Select = 1f;
			}
		}
		if (GUILayout.Button ("Select-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Select -= 0.1f;
			if (Select <= 0f) {
				Select = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Select: "+Select);
		GUILayout.BeginHorizontal ();
		if (GUILayout.Button ("Text+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Text += 0.1f;
			if (Text >= 1f) {
				Text = 1f;
			}
		}
		if (GUILayout.Button ("Text-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Text -= 0.1f;
			if (Text <= 0f) {
				Text = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Text: "+Text);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("TextType+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			TextType += 0.1f;
			if (TextType >= 1f) {
				TextType = 1f;
			}
		}
		if (GUILayout.Button ("TextType-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			TextType -= 0.1f;
			if (TextType <= 0f) {
				TextType = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("TextType: "+TextType);

		// The Equip group adjusts EnhancedSuccess and SelectCard.
		GUILayout.Box ("Equip", GUILayout.MaxWidth(500), GUILayout.MinHeight(200));
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("EnhancedSuccess+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			EnhancedSuccess += 0.1f;
			if (EnhancedSuccess >= 1f) {
				EnhancedSuccess = 1f;
			}
		}
		if (GUILayout.Button ("EnhancedSuccess-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			EnhancedSuccess -= 0.1f;
			if (EnhancedSuccess <= 0f) {
				EnhancedSuccess = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("EnhancedSuccess: "+EnhancedSuccess);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("SelectCard+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			SelectCard += 0.1f;
			if (SelectCard >= 1f) {
				SelectCard = 1f;
			}
		}
		if (GUILayout.Button ("SelectCard-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			SelectCard -= 0.1f;
			if (SelectCard <= 0f) {
				SelectCard = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("SelectCard: "+SelectCard);

		// The Lottery group adjusts BoxShake, CloseDoor, ShowCards and Locked.
		GUILayout.Box ("Lottery", GUILayout.MaxWidth(500), GUILayout.MinHeight(200));
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("BoxShake+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			BoxShake += 0.1f;
			if (BoxShake >= 1f) {
				BoxShake = 1f;
			}
		}
		if (GUILayout.Button ("BoxShake-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			BoxShake -= 0.1f;
			if (BoxShake <= 0f) {
				BoxShake = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("BoxShake: "+BoxShake);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("CloseDoor+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			CloseDoor += 0.1f;
			if (CloseDoor >= 1f) {
				CloseDoor = 1f;
			}
		}
		if (GUILayout.Button ("CloseDoor-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			CloseDoor -= 0.1f;
			if (CloseDoor <= 0f) {
				CloseDoor = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("CloseDoor: "+CloseDoor);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("ShowCards+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			ShowCards += 0.1f;
			if (ShowCards >= 1f) {
				ShowCards = 1f;
			}
		}
		if (GUILayout.Button ("ShowCards-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			ShowCards -= 0.1f;
			if (ShowCards <= 0f) {
				ShowCards = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("ShowCards: "+ShowCards);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("Locked+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Locked += 0.1f;
			if (Locked >= 1f) {
				Locked = 1f;
			}
		}
		if (GUILayout.Button ("Locked-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			Locked -= 0.1f;
			if (Locked <= 0f) {
				Locked = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("Locked: "+Locked);

		// The Result group adjusts BoxOpen, ExpAdd, GoldAdd and LevelUp.
		GUILayout.Box ("Result", GUILayout.MaxWidth(500), GUILayout.MinHeight(200));
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("BoxOpen+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			BoxOpen += 0.1f;
			if (BoxOpen >= 1f) {
				BoxOpen = 1f;
			}
		}
		if (GUILayout.Button ("BoxOpen-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			BoxOpen -= 0.1f;
			if (BoxOpen <= 0f) {
				BoxOpen = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("BoxOpen: "+BoxOpen);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("ExpAdd+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			ExpAdd += 0.1f;
			if (ExpAdd >= 1f) {
				ExpAdd = 1f;
			}
		}
		if (GUILayout.Button ("ExpAdd-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			ExpAdd -= 0.1f;
			if (ExpAdd <= 0f) {
				ExpAdd = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("ExpAdd: "+ExpAdd);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("GoldAdd+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			GoldAdd += 0.1f;
			if (GoldAdd >= 1f) {
				GoldAdd = 1f;
			}
		}
		if (GUILayout.Button ("GoldAdd-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			GoldAdd -= 0.1f;
			if (GoldAdd <= 0f) {
				GoldAdd = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("GoldAdd: "+GoldAdd);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("LevelUp+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			LevelUp += 0.1f;
			if (LevelUp >= 1f) {
				LevelUp = 1f;
			}
		}
		if (GUILayout.Button ("LevelUp-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			LevelUp -= 0.1f;
			if (LevelUp <= 0f) {
				LevelUp = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("LevelUp: "+LevelUp);


		//Shop
		GUILayout.Box ("Shop", GUILayout.MaxWidth(500), GUILayout.MinHeight(200));
		// The Shop group is the last group in the scroll view: GainGems, GainGold and SpendGold.
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("GainGems+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			GainGems += 0.1f;
			if (GainGems >= 1f) {
				GainGems = 1f;
			}
		}
		if (GUILayout.Button ("GainGems-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			GainGems -= 0.1f;
			if (GainGems <= 0f) {
				GainGems = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("GainGems: "+GainGems);
		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("GainGold+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			GainGold += 0.1f;
			if (GainGold >= 1f) {
				GainGold = 1f;
			}
		}
		if (GUILayout.Button ("GainGold-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			GainGold -= 0.1f;
			if (GainGold <= 0f) {
				GainGold = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("GainGold: "+GainGold);
		GUILayout.BeginHorizontal ();
		if (GUILayout.Button ("SpendGold+", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			SpendGold += 0.1f;
			if (SpendGold >= 1f) {
				SpendGold = 1f;
			}
		}
		if (GUILayout.Button ("SpendGold-", GUILayout.MaxWidth(200), GUILayout.MinHeight(40))) {
			SpendGold -= 0.1f;
			if (SpendGold <= 0f) {
				SpendGold = 0f;
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("SpendGold: "+SpendGold);
		// Closes the scroll view and then the area, the reverse of the opening order; closing them
		// out of order or skipping one makes Unity's GUILayout report mismatched groups.
		GUILayout.EndScrollView ();
		GUILayout.EndArea ();
		// Runs on every pass of this window function, which includes the layout and repaint events
		// as well as clicks.
		SaveVolum ();
		// With no arguments the whole window can be dragged. It is called last so the buttons
		// drawn earlier get the clicks that land on them, and only the remaining area starts a
		// drag.
		GUI.DragWindow();
	}
}
