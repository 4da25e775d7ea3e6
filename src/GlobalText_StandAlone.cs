/*
 * Holds the game's English interface text as static fields and arrays that are read without an
 * instance. Arrays are read by position, so parallel arrays must keep the same order.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalText_StandAlone : MonoBehaviour 
{
	
	//--------------SkillPage-------------------------
	
	public static string Stage_BtnBG = "Stage";
	
	//--------------UnLockPopup-------------------------
	public static string Title_Introduce = "Unlock at";
	public static string Title_Introduce1 = "or spend";
	public static string Title_Introduce2 = "unlock now!";

	/// <summary>
	/// Shown when no more weapons fit on the weapon bar.
	/// </summary>
	public static string Text_Warning1 = "No more weapons can be equiped. Please click the icons on weapon bar to remove one first.";
	
	//---------SkillIntroduce---------------
	
	public static string Text_SkillIntroduce1 = "一发导弹定点打击，导弹的伤害为273.";
	
	
	//---------SlotGirl_Dialog--------------
	
	public static string Text_SlotGirlDialog1 = "You will win jackpot!";
	
	public static string Text_SlotGirlDialog2 = "Wanna play with me?";
	
	public static string Text_SlotGirlDialog3 = "Come to see me tomorrow!";
	
	public static string[] EntryName = new string[] {"West Door","Lab","Base","Forest","Street","Western Area"};
	
	/// <summary>
	/// Battle modes in the order Annihilation, Survival, Defense, Boss. Text_GameMode and
	/// Text_StageDescribe list their entries in the same order, so one index picks matching text in
	/// all three.
	/// </summary>
	public static string[] modeName = new string[]{
		"Annihilation Battle",
		"Survival Battle",
		"Defense Battle",
		"Boss Battle"
	};
	
	//--------------PopWindow-------------------------
	
	public static string Text_PopupType1   = "Not enough Gems. Spend";
	
	public static string Text_PopupType2   = "Not enough Coins. Spend";
	
	//--------------DailyTask-------------------------
	
	public static string DailyTask_Upgrade		  = "Upgrade";
	
	/// <summary>
	/// In these task and achievement lines, the x marks where a count belongs in the text.
	/// </summary>
	public static string DailyTask_UpgradeWeaponTimes = "Upgrade weapons x times";
	
	public static string DailyTask_Pattern			  = "Mode";
	
	public static string DailyTask_Pattern_Time  	  = "Finish any Survival Battle x times";	
	
	public static string DailyTask_Pattern_Kill		  = "Finish any Annihilation Battle x times";
	
	public static string DailyTask_Pattern_Defend     = "Finish any Defense Battle x times";
		
	public static string DailyTask_Pattern_Boss 	  = "Finish any Boss Battle x times";
	
	//------------------------------ Achieve ------------------------------
	public static Dictionary<int,string> Achieve_KillZombie_Name = new Dictionary<int, string>(){
		{8000,"First Blood"},
		{8001,"First Blood"},
		{8002,"Killing Spree"},
		{8003,"Mega Kill"},
		{8004,"Unstoppedable"},
		{8005,"Unstoppedable"},
		{8006,"God Like"},
		{8007,"Holy Shit!"}
	};
	public static string Achieve_KillZombie_Content = "Kill x zombies";
	
	public static Dictionary<int,string> Achieve_KillBoss_Name = new Dictionary<int, string>(){
		{9000,"Feeling Good"},
		{9001,"Feeling Good"},
		{9002,"Ownage!"},
		{9003,"Ownage!"}
	};
	public static string Achieve_KillBoss_Content = "Kill x Boss";
	public static string Achieve_KillBoss_Content_T = "Kill x Boss";
	
	public static Dictionary<int,string> Achieve_FightTime_Name = new Dictionary<int, string>(){
		{10000,"What's zombie?"},
		{10001,"Beat zombie!"},
		{10002,"Zombie game fan"},
		{10003,"Zombie lover"},
		{10004,"Zombie expert"},
		{10005,"Zombie expert"},
		{10006,"Warriors"},
		{10007,"Fight to dawn!"}
	};
	/// <summary>
	/// Fight-time text comes in a minutes form and an hours form.
	/// </summary>
	public static string Achieve_FightTime_Content_M = "Fight zombies over x minutes";
	public static string Achieve_FightTime_Content_H = "Fight zombies over x hours";
	
	public static Dictionary<int,string> Achieve_OwnWeapon_Name = new Dictionary<int, string>(){
		{11000,"Weapon collector"},
		{11001,"Weapon seller"},
		{11002,"Arms dealer"}
	};
	public static string Achieve_OwnWeapon_Content = "Own x weapons";
	/// <summary>
	/// The _T lines word the complete case (all weapons owned, all fully upgraded) beside the
	/// counted x line.
	/// </summary>
	public static string Achieve_OwnWeapon_Content_T = "Own all weapons";
	
	public static Dictionary<int,string> Achieve_UpgradeWeapon_Name = new Dictionary<int, string>(){
		{12000,"Cobbler"},
		{12001,"Carpenter"},
		{12002,"Blacksmith"},
		{12003,"Silversmith"},
		{12004,"Goldsmith"},
		{12005,"Thinker!"}
	};
	public static string Achieve_UpgradeWeapon_Content = "Upgrade weapons x times";
	public static string Achieve_UpgradeWeapon_Content_T = "Upgrade all weapons to full level";
	
	public static Dictionary<int,string> Achieve_Stage_Name = new Dictionary<int, string>(){
		{13000,"Second Lieutenant" },
		{13001,"First Lieutenant"},
		{13002,"Captain"},
		{13003,"Major"},
		{13004,"Lieutenant Colone"},
		{13005,"Colonel"},
		{13006,"Major General"},
		{13007,"Lieutenant General"},
		{13008,"General"},
		{13009,"Marshal"}
	};
	public static string Achieve_Stage_Cotent = "Survive x days";
	
	//===================Challenger Mode==================
	
	public static string[] Text_GameMode = new string[]
	{
		"Kill:","Survive:","Defense:","Kill Boss"
	};
	
	/// <summary>
	/// Mission text for each mode, in the same order as modeName. X marks the target number, and
	/// the boss entry has none.
	/// </summary>
	public static string[] Text_StageDescribe = new string[]{
		"MISSON:         Kill X zombies！",
		"MISSON:         Survive in X seconds！",
		"MISSON:         Let less than X zombies enter our base！",
		"MISSON:         Kill Boss！"	
	};

	/// <summary>
	/// Five closing messages. Each entry is two literals joined with +, so it forms one string.
	/// </summary>
	public static string[] Text_End = new string[]{
		"We can survive in the zombie army's attack is all because of you. " +
				"Please keep fighting. My Hero!",
		"Your courage and wisdom won the respect from all of us. " +
				"Please become our base commander! We are willing to defense our base under your leadership!",
		"Such a great victory! You must be the savior sent from heaven! " +
				"Please lead us to moving on!",
		"You have made a great contribution in the world war against the zombies. " +
				"People of different races and who speak different languages are calling your name.",
		"Half the world has been free. We have seen the dawn, please guide us the light."
	};
		
		/// <summary>
		/// Every gift array holds seven strings in one layout. Slots 0, 1, 3 and 4 are shared
		/// slogans, slot 2 lists the contents, slot 5 is the price text (empty for free gifts) and
		/// slot 6 is the gift title.
		/// </summary>
		public static string[] GiftOne1_Describe = new string[] {
				"Super Free Gift,",
				"Never Stop!",
				"1000Coins,5Gems,Nuclear Bomb*1！",
				"Free Gift Everyday,",
				"Stop Me!",
				"",
				"Free Gift"
			};
			public static string[] GiftOne2_Describe = new string[] {
				"Super Free Gift,",
				"Never Stop!",
				"2000Coins,8Gems,Nuclear Bomb*1!",
				"Free Gift Everyday,",
				"Stop Me!",
				"",
				"Free Gift"
			};
			public static string[] GiftOne3_Describe = new string[] {
				"Super Free Gift,",
				"Never Stop!",
				"5000Coins,10Gems,Nuclear Bomb*1!",
				"Free Gift Everyday,",
				"Stop Me!",
				"",
				"Free Gift"
			};
			/// <summary>
			/// The $1.99 price and the 5000, 20, 10, 3 figures here sit beside the beginner_gift
			/// product in PayGoogle and PayApple, so edit both places when either changes.
			/// </summary>
			public static string[] GiftTwo_Describe = new string[] {
				"Super Free Gift,",
				"Never Stop!",
				"20Gems,5000Coins,Double Rewards*10,Nuclear Bomb*3",
				"Free Gift Everyday,",
				"Stop Me!",
				"$1.99 Only",
				"Beginner Gift"
			};
			/// <summary>
			/// The $19.99 price here matches the super_gift price in both catalogues.
			/// </summary>
			public static string[] GiftThree_Describe = new string[] {
				"Super Free Gift,",
				"Never Stop!",
				"100Gems,Nuclear Bomb*5,Double Rewards*20!",
				"Free Gift Everyday,",
				"Stop Me!",
				"$19.99 Only",
				"Super Value Gift"
			};
}
