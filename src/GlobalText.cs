/*
 * Holds the game's on-screen text as public static string fields on one plain class, grouped by
 * feature: login and account alerts, dialog buttons and titles, daily login, shop, strengthening,
 * gacha, social, rewards, tips, gifts and mercenary name parts. The class has no methods. Each
 * value is set by its field initializer when the type is first initialized, and any code can read
 * or reassign it, since no field is readonly or const. The text mixes Chinese, Japanese and
 * English. Several entries are fragments that only read as a sentence once a number is placed
 * between or after them, and some carry a literal x or y where a count belongs, which nothing in
 * this class fills in.
 */
using UnityEngine;

/// <summary>
/// A static text table with no instance members. Reassigning a field changes what every later
/// reader of that field sees, for as long as the process runs. Editing an initializer here changes
/// the default text for all screens that read the field.
/// </summary>
public class GlobalText
{

    #region Alert dialog

    /// <summary>
    /// Paired title and content strings for account dialogs. The registration content tells the
    /// player that the username and password can be viewed in settings, so it describes a screen
    /// outside this class.
    /// </summary>
    public static string Auto_Regist_Title="注册成功";
    public static string Auto_Regist_Content="恭喜你，注册成功，您可以在设置中查看您的用户名及密码！";
    public static string LoginError="请输入正确的用户名和密码。";
    public static string LoginFailed="登陆失败！";
    public static string Login_SureRegist_Title="登录";
    public static string Login_SureRegist="确定注册新的帐号？";
    public static string LoginFailedAndRegist = "登录失败，请输入正确的用户名和密码，或则重新注册。";
    /// <summary>
    /// Connect_Error and Server_Maintain are both "try again later" messages but are separate
    /// fields. Changing one leaves the other as it is.
    /// </summary>
    public static string Connect_Error = "通信异常，请您稍后重试。";
    public static string Server_Maintain="服务器维护中，请稍后再试。";
    public static string ExceptionData="检测到异常数据。";
    public static string LoginFailed_AccountException="您的账号数据异常。" ;
    public static string LoginFailed_RepeatLogin="您的账号已在其它地方登陆。";

    //user
    public static string User_ChangeName_Content = "您是否确定此用户名？";
    /// <summary>
    /// The 6 to 8 length range exists only inside this message. No check lives here, so if the real
    /// rule changes, this literal must be edited by hand to match it.
    /// </summary>
    public static string User_ChangeName_Length="用户名长度需要在6-8位。";
    public static string User_ChangeName_SpecialChar = "用户名不能有特殊字符。";
    public static string User_ChangeName_Repeat = "用户名已存在，请重新输入。";

    #endregion

    //quit dialog
    public static string QuitGame_Title= "退出游戏";
    /// <summary>
    /// QuitBattleSceen warns that leaving the battle loses the chests collected, so it belongs to
    /// the in-battle quit confirmation rather than the main quit dialog.
    /// </summary>
    public static string QuitGame_Content= "确定退出游戏?";
    public static string QuitBattleSceen = "如果退出将失去获得的宝箱，确认退出?";

    //购买金币的提示语
    public static string Shop_Dialog_Buy1="确定购买x宝石吗?";
    public static string Shop_Dialog_Buy2="确定使用x个宝石购买y枚金币？";
    public static string Shop_Dialog_BuyFailed="购买失败！";
    public static string Shop_Dialog_BuySuccess="购买成功！";

    /// <summary>
    /// Button captions shared by dialogs. YES and OK are English while the other captions are
    /// Chinese. Dialog_Btn_Lottery holds the word for weapon, so pick a field by the text it holds.
    /// </summary>
    public static string Dialog_Btn_Yes="YES";
    public static string Dialog_Btn_Agree="OK";
    public static string Dialog_Btn_Refuse="NO";
    public static string Dialog_Btn_Sell="出售";
    public static string Dialog_Btn_Strength="强化";
    public static string Dialog_Btn_Buy="购买";
    public static string Dialog_Btn_Confirm="确认";
    public static string Dialog_Btn_Lottery="武器";

    /// <summary>
    /// Dialog title strings. Many hold identical words, such as several warning or notice titles.
    /// Each field is still its own string, so reassigning one title never affects another field
    /// with the same text.
    /// </summary>
    public static string Dialog_Title_Exit="确认";
    public static string Dialog_Title_LockChapter="未解锁";
    public static string Dialog_Title_ToBeContinue="未开放";
    public static string Dialog_Title_LittleAP="体力值";
    public static string Dialog_Title_NeedGem="宝石";
    public static string Dialog_Sell_HighStar = "警告";

    public static string Dialog_Sell = "出售";

    public static string Dialog_Strength_HighStar="警告";
    public static string Dialog_Strength_SameWeapon="提示";
    public static string Dialog_Strength_LittleMoney="强化";
    public static string Dialog_Strength_LevelMax="强化";
    public static string Dialog_Strength_ChangeMax="强化";
    public static string Dialog_Strength_SelectBaseWeapon="武器";

    public static string Dialog_Social_NotExistAccount="提示";
    public static string Dialog_Social_InviteFriendMsg="好友";
    public static string Dialog_Social_RemoveFriend = "警告";
    public static string Dialog_Social_MyFriendsMax="提示";
    public static string Dialog_Social_SomeFriendMax="提示";
    public static string Dialog_Other_ChangePasswordSuccess="密码";
    public static string Dialog_Other_ChangePasswordFail="提示";
    public static string Dialog_Shop_SureBuy="宝石";
    public static string Dialog_Shop_SuccessBuy="宝石";
    public static string Dialog_Shop_FailBuy="提示";
    public static string Dialog_Network_ConnectError="提示";


    #region DailyLogin

    /// <summary>
    /// Japanese daily-login bonus text. Several pieces come with a leading or trailing space, such
    /// as DailyLogin_MonthDays_1 ending in a space, so that a number placed next to them is spaced
    /// correctly.
    /// </summary>
    public static string DailyLogin_Head = "毎日ボ一ナス";
    /// <summary>
    /// DailyLogin_TotalDays_1 and _2 are halves of one phrase. Joined as _1 + 5 + _2, they read as
    /// a cumulative-login-day line, with the _2 half starting with the day unit. The same split is
    /// used for the gold and gem reward lines below.
    /// </summary>
    public static string DailyLogin_TotalDays_1="累計";
    public static string DailyLogin_TotalDays_2="日 ログイン";
    public static string DailyLogin_ContinueDays="日 連続ログイン";
    public static string DailyLogin_Reward_GoldCoins_1="獲得";
    public static string DailyLogin_Reward_GoldCoins_2="金貨";
    public static string DailyLogin_Reward_FriendValue="親友の値";
    public static string DailyLogin_Reward_Gems_1="獲得";
    public static string DailyLogin_Reward_Gems_2="宝石";
    public static string DailyLogin_Reward_Gems_2_1="粒";
    public static string DailyLogin_MonthDays_1="今月 ";
    public static string DailyLogin_MonthDays_2="日 累計ログイン";
    public static string DailyLogin_HelpFriendValue="援軍ボ一ナス";
    /// <summary>
    /// These labels end in " : ", so a count appended directly after them, for example "...回数 : 3",
    /// needs no extra separator.
    /// </summary>
    public static string DailyLogin_HelpFriendTimes="フレンド救援回数 : ";
    public static string DailyLogin_HelpStrangersTimes="他プレイヤー救援回数 : ";
    public static string DailyLogin_GetFriendValue="獲得友情P : ";
    public static string DailyLOgin_TextBG_1="回";

    #endregion

    #region Server Activity

    public static string ServerActivity_Head="奨励";
    public static string ServerActivity_Title_1=string.Empty;
    public static string ServerActivity_Content="ログインありがとうございます。イベント報酬を差し上げます。";

    #endregion

    /// <summary>
    /// Labels for the two stage kinds, normal and event.
    /// </summary>
    public static string Stage_NormalStage="战场";
    public static string Stage_ActivityStage="活动";

    public static string User_FTG_NotEnough="体力值不足";
    public static string User_FriendValue_NotEnough="好友值不足";
    public static string User_Gem_NotEnough="宝石不足";
    public static string User_Coin_NotEnough="金币不足";
    /// <summary>
    /// The 20 is part of the literal, not a placeholder. If the real recovery cost changes, this
    /// text does not follow it.
    /// </summary>
    public static string User_Gem_ConsumeOne="是否用20个宝石回复疲劳值？";
    public static string User_FTG_Limit="等级不足";
    public static string User_FTG_None="等级不足，关卡消耗体力值超过当前等级体力值上限！";
    public static string User_Gem_Shop="宝石不足，去商店购买一些吧！";
    public static string User_Consume_OneGem="宝石";



    //chapter
    public static string User_Chapter_Lock = "未解锁";
    /// <summary>
    /// Chapter lock messages. User_Chapter_Continue ends in a run of Chinese full stops that form
    /// an ellipsis, which adds to its displayed length.
    /// </summary>
    public static string User_ChapterLockContent="此章节未解锁";
    public static string User_ChapterCommingSoon="即将开放!";
    public static string User_Chapter_Unopened="此章节还未开放";
    public static string User_Chapter_Continue="防御工事修建中，即将开启，敬请期待。。。";

    //战力
    public static string User_CP_Name="负重 ";

    //activity
    public static string Chapter_Activity_Hour="小时";
    /// <summary>
    /// Time unit words for activity countdowns: hour, day and minute. Each is a bare unit, so the
    /// number has to come first, for example 3 followed by Chapter_Activity_Hour.
    /// </summary>
    public static string Chapter_Activity_Day="天";
    public static string Chapter_Activity_Min="分钟";

    /// <summary>
    /// Short labels for activity bonuses: half AP cost, double coins and double drops.
    /// Chapter_ActivityReward_Time holds the word for "remaining", placed before a countdown.
    /// </summary>
    public static string Chapter_ActivityReward_AP="体力值减半";
    public static string Chapter_ActivityReward_Coin="金币加倍";
    public static string Chapter_ActivityReward_Box="掉落加倍";
    public static string Chapter_ActivityReward_Time="剩余";

    public static string User_Activity="活动";
    public static string Chapter_Activity_Unopened="ステ一ジ未解禁";

    /// <summary>
    /// Seven weekday names in order, Monday first and Sunday last. Any lookup by day index has to
    /// follow this order.
    /// </summary>
    public static string Activity_Daily_Monday="星期一";
    public static string Activity_Daily_Tuesday="星期二";
    public static string Activity_Daily_Wednesday="星期三";
    public static string Activity_Daily_Thursday="星期四";
    public static string Activity_Daily_Friday="星期五";
    public static string Activity_Daily_Saturday="星期六";
    public static string Activity_Daily_Sunday="星期日";
    public static string Activity_ConstantTime="剩余";
    /// <summary>
    /// Per-weekday event descriptions. The suffixes differ from the weekday-name fields above, and
    /// Thursday and Sunday hold the same text.
    /// </summary>
    public static string Activity_Daily_MonDay="火属性强化卡出现概率提升！";
    public static string Activity_Daily_TueDay="水属性强化卡出现概率提升！";
    public static string Activity_Daily_WenDay="木属性强化卡出现概率提升！";
    public static string Activity_Daily_ThuDay="金币牧场";
    public static string Activity_Daily_SatDay="经验值牧场";
    public static string Activity_Daily_SunDay="金币牧场";

    public static string Activity_Reward_AP="（AP大特典）";
    public static string Activity_Reward_Box="（高確率ドロップ）";
    public static string Activity_Reward_Monster="（無色怪）";

    public static string Activity_ThirdChapter_Name="撃退大作戦";
    public static string Activity_SecondChapter_Name="据点防卫";
    public static string Activity_SecondChapter_NotEnough="今日剩余次数已经用完。";

    public static string Activity_ThirdChapter_Content="ゾンビを倒して謎の武器を手に入れろ！";

    //battle
    public static string Battle_RefreshFriends="刷新";
    /// <summary>
    /// Battle_RefreshPrice ends in a space so the coin amount follows cleanly.
    /// Battle_RefreshPrice_1 starts with a space, then has a newline and a run of spaces that
    /// indent the second line. Removing those spaces shifts the second line of the prompt.
    /// </summary>
    public static string Battle_RefreshPrice="刷新雇佣兵需要花费 ";
    public static string Battle_RefreshPrice_1=" 金币。\n               确定刷新？";
    public static string Battle_RefreshNotEnough=" 确定刷新。\n             金币不足！";

    public static string Equip_Title="装备";

    public static string Equipment_OnlyWeapon="不可携带两把相同的武器！";

    //package
    public static string Sell_Title="出售";
    /// <summary>
    /// The leading space is part of the value and shows wherever the string is used on its own.
    /// </summary>
    public static string Sell_Warning=" 选择的武器中包含3星及以上的武器！";
    /// <summary>
    /// x marks the count of weapons sold, and Sell_Content_Material uses x the same way for
    /// materials.
    /// </summary>
    public static string Sell_Content_Weapon="您出售了x把武器！";
    public static string Sell_Content_Material ="您出售了x个素材！";


    //strengthen
    public static string Strengthen_NeedSelectBase="请选择需要强化的武器。";
    /// <summary>
    /// Strengthening messages. Strengthen_RemouldTip and Strength_RemouldUp are Japanese while the
    /// strings around them are Chinese.
    /// </summary>
    public static string Strengthen_LackCoins="金币不足";
    public static string Strengthen_RemouldTip="武器強化を行うと、武器ステータスが強くなります。";
    public static string Strength_RemouldUp = "武器は,変換が添加の効果を得ることはありません,変換の最大数に達している.";

    public static string Strength_SkillIsMax = string.Empty;
    public static string Strength_HasSuperCard="选择的武器中存在3星及以上的武器！";
    public static string Strength_StrengthFailed="强化失败";
    public static string Strength_SuccessProText="技能升级成功率";

    public static string Package_UpperLimit_Head="背包上限";
    public static string Package_UpperLimit_Content="您的背包已满,赶快处理吧！";
    public static string Package_UpperLimit_Count="您的背包武器数量: ";
    public static string Package_UpperLimit_Capacity="背包容量: ";

    public static string Sell_Unlock="解锁";
    public static string Package_ExperiencedCard="经验卡";
    public static string ItemChange_Weapon="素材";
    public static string ItemChange_Material="武器";

    /// <summary>
    /// Each skill name ends with a space so that text appended after it is separated.
    /// </summary>
    public static string Skill_Fire_Name="ミサイル ";
    public static string Skill_Ice_Name="氷結弾 ";
    public static string Skill_Wind_Name="煙幕弾 ";

    public static string ExpandHead="扩充";
    public static string Expand_MaxPackage="您的背包扩充已达上限！";
    public static string Eapand_MaxFriend="您的好友扩充已达上限！";
    /// <summary>
    /// In these three lines, x is the placeholder, while the 4 in Line1 is fixed text for the slots
    /// added per purchase. Changing the real slot count would need this literal edited too.
    /// </summary>
    public static string ExpandPackage_Line1="使用x个宝石，可以使背包扩充4个位置！";
    public static string ExpandPackage_Line2="您的背包已经扩充x个位置！";
    public static string ExpandPackage_Line3="背包最大可以扩充x个位置！";
    /// <summary>
    /// Japanese friend-expansion text, parallel to the package expansion lines. Line1 also fixes 4
    /// as the step and uses x for the gem cost.
    /// </summary>
    public static string ExpandFriend_Line1="xジェム消費して、最大フレンド数を4増加させますか？";
    public static string ExpandFriend_Line2="フレンド上限をx人増加しました";
    public static string ExpandFriend_Line3="フレンド上限は最大x人まで増加可能";
    public static string Expand_My_Friend_ToLimit="フレンド数が上限になりました。ジェムを消費して、フレンド数上限を増やしますか？";

    public static string Sell_MaxMaterialsCounts="没有这么多素材！";
    public static string Sell_MinMaterialsCounts="请选择出售的素材数量！";
    /// <summary>
    /// Shown for malformed quantity input on the sell screen. It holds no pattern of its own.
    /// </summary>
    public static string Sell_RegularPression="输入不规范！";

    public static string Equip_WeaponSkill_NoneSkill="该把武器没有技能！";
    public static string Equip_WeaponSkill_MaxSkillLevel="该把武器的技能等级已达到最高！";
    /// <summary>
    /// Labels that end in a colon and spaces; the cost or probability value is appended after them.
    /// </summary>
    public static string Equip_WeaponSkill_CostCoins="需要花费:  ";
    public static string Equip_WeaponSkill_SunccessProbability="技能升级概率: ";
    public static string Equip_WeaponSkill_TipNoWeapons="请放入想技能升级的武器！";
    public static string Equip_WeaponSkill_TipNoItemsOrGems="请添加素材或宝石！";
    public static string Equip_WeaponSkill_TipNoEnoughCoins="金币不足，是否使用宝石兑换金币？";
    public static string Equip_WeaponSkill_SureToUpgrade="确定开始武器技能升级？";
    public static string Equip_WeaponSKill_NoneSameWeapon="该把武器没有同技能的其他武器 ！";
    public static string Equip_WeaponSkill_HasLockedWeapon="不能包含加锁或已装备的武器！";
    public static string Equip_WeaponSkill_MaxSkillWeapon="升级此武器技能的概率已经达到100%";
    public static string Equip_WeaponSkill_LockSkill="技能升级还未解锁！";
    public static string Equip_Evolution_Lock="进化还未解锁！";

    public static string WeaponEvolution_Title="进化";
    public static string WeaponEvolution_SelectWeapon="请放入想进化的武器！";
    public static string WeaponEvolution_NotEnoughMaterial="没有足够的素材。";
    public static string WeaponEvolution_MaxStar="该武器已进化到最顶级";
    public static string WeaponEvolution_NotEnoughLv="武器需要提升至最大等级才能进化。当前武器的等级不足，去进行强化操作来提升武器的等级吧！";
    public static string Equip_Strength_HasSameSkill="选择的武器中存在能进行技能升级的素材！";

    /// <summary>
    /// Skill description labels. WeaponSkill_Angry and WeaponSkill_CD end in a colon without a
    /// space, unlike WeaponSkill_NameBG, so appended values sit flush against them.
    /// </summary>
    public static string WeaponSkill_NameBG="技能: ";
    public static string WeaponSkill_ActiveType="主动";
    public static string WeaponSkill_PassiveType="被动";
    public static string WeaponSkill_Angry="怒气值:";
    public static string WeaponSkill_CD="冷却:";
    public static string WeaponSkill_BG="技能";
    public static string WeaponSkill_None="无技能";

    /// <summary>
    /// Weapon and skill detail labels. Each ends in a colon and takes its value directly after it.
    /// </summary>
    public static string DetailInfo_WeaponLevel="武器等级:";
    public static string DetailInfo_WeaponAttack="攻击力:";

    public static string DetailInfo_SkillLevel="技能等级:";
    public static string DetailInfo_SkillCost="技能消耗:";
    public static string DetailInfo_SkillCD="技能CD:";


    //gashapon
    public static string Gashapon_TenLottery="连抽";
    public static string Gashapon_HeadTitle="武器";
    /// <summary>
    /// The 300-coin price per draw is fixed text. Line2 and Line3 are each split into _1 and _2
    /// parts around a number.
    /// </summary>
    public static string Gashapon_FriendValue_Content_Line1="抽一次消耗300金币";
    public static string Gashapon_FriendValue_Content_Line2_1="金币: ";
    public static string Gashapon_FriendValue_Content_Line2_2="现在有";
    public static string Gashapon_FriendValue_Content_Line3_1="次";
    public static string Gashapon_FriendValue_Content_Line3_2="当前还可以抽";
    /// <summary>
    /// Here the x in "宝石x100" is a times sign inside fixed text, not a placeholder. Blindly
    /// replacing every x with a number would corrupt this line. In the gem group, _1 holds "现在有"
    /// and _2 the currency label, the reverse of the coin group above, so suffix numbers do not fix
    /// the reading order across groups.
    /// </summary>
    public static string Gashapon_Gem_Content_Line1="抽一次宝石x100，必定抽出稀有度3星+的武器！";
    public static string Gashapon_Gem_Content_Line2_1="现在有";
    public static string Gashapon_Gem_Content_Line2_2="宝石: ";
    public static string Gashapon_Gem_Content_Line3_1="次";
    public static string Gashapon_Gem_Content_Line3_2="当前还可以抽";

    //socail

    public static string Social_MyFriend_Title="フレンド削除";
    /// <summary>
    /// Japanese friend-removal confirmation, split into a question and a label. The friend's name
    /// is not included in either part.
    /// </summary>
    public static string Social_MyFriend_Content1="削除しますか";
    public static string Social_MyFriend_Content2="フレンド";

    public static string Social_AddFriend_Success="フレンド登録しました!";
    public static string Social_My_Friend_ToLimit="フレンド数が上限になりました！";
    public static string Social_Other_Friend_ToLimit="相手のフレンド数が上限です。フレンド登録できません。";
    public static string Social_Request_Send = "メッセージ送信。";
    public static string Social_Search_NoPlayer = "このプレイヤーは存在しません。";


    /// <summary>
    /// Relative-time suffixes from seconds up to years, each reading as "N units ago" when placed
    /// after a number. For example, 2 followed by FriendLogin_Hour means two hours ago.
    /// </summary>
    public static string FriendLogin_Seconds="秒前";
    public static string FriendLogin_Min="分前";
    public static string FriendLogin_Hour="時間前";
    public static string FriendLogin_Day="日前";
    public static string FriendLogin_Week="週間前";
    public static string FriendLogin_Month="月前";
    public static string FriendLogin_Year="年前";

    /// <summary>
    /// Friend search messages. SearchFriend_NotFriendID and SearchFriend_NotFriendLength state a
    /// digits-only, at-least-5-characters rule only as text; no check exists here.
    /// </summary>
    public static string SearchFriend_InputTip="フレンドIDを入力してください。";
    public static string SearchFriend_Myself="自分をフレンド登録できません。";
    public static string SearchFriend_Own="すでにフレンドです";
    public static string SearchFriend_AddFriend="はい";
    public static string SearchFriend_RefuseFriend="いいえ";
    public static string Social_Tip_NoneFriends="フレンドはいません。戦闘終了時、協力してくれたプレイヤーをフレンドに登録することができます。";
    public static string Social_Tip_NoneFriendRequest="現在フレンド申請ができません。レベルアップすることで、たくさんのフレンドを登録することができます。";
    public static string SearchFriend_NotFriendID="番号である必要があり。";
    public static string SearchFriend_NotFriendLength="5文字以上である必要があり。";


    //other
    public static string Other_Notice_Content="提案を歓迎し,あなたのサポ一トが私たちの最大の動機です.救い主が遅く地元産のゾンビゲ一ムになってきたので,ご期待. . .";
    /// <summary>
    /// Japanese username-change text. The length limit of 6 stated here is only a literal and is
    /// separate from User_ChangeName_Length above.
    /// </summary>
    public static string Other_ChangeName_Head="ユ一ザ一名";
    public static string Other_ChangeName_EnoughLength="ユ一ザ一名の長さ6位を超えてはなら";
    public static string Other_ChangeName_OnlyCHaracterNumber="ユ一ザ一名は,数字や文字からなる";

    //dailylogin
    public static string DailyLOgin_Notice_Head="告知";
    public static string DailyLOgin_Notice_Content="ゾンビの世界を救う大きな福袋大放送見て,詳細公式通知";

    //Modify_Password
    public static string Modify_Password_Success="パスワード修正成功";
    public static string Modify_Password_Failed="パスワード修正失敗";
    /// <summary>
    /// The 6 to 12 password length is text only and must be kept in step with whatever check
    /// displays it.
    /// </summary>
    public static string ModifyPwd_Length="パスワードは6~12文字で入力して下さい。";


    //ingame result
    public static string Result_TutorialGetGemAward = "教学结束了！恭喜您获得100个宝石和4个核弹。";
    /// <summary>
    /// End-of-battle prompts. Result_TutorialGetGemAward names fixed amounts, 100 gems and 4 bombs,
    /// inside the literal.
    /// </summary>
    public static string Result_GameOver_Content="是否使用宝石复活 ？";
    public static string Result_GameOver="结束游戏!";
    public static string Result_LackGem_Content="宝石不足，去商店购买一些吧。";
    public static string Result_ConfirmEnd="确认结束？";

    public static string Strength_levelMax="武器到达最高等级，无法强化";

    /// <summary>
    /// Japanese prompt telling the player a new version exists and must be updated.
    /// </summary>
    public static string Game_Update="新しいバージョンがあります。更新して下さい。";

    //3个宝石
    public static string Get_Three_Gem="获得3个宝石！";

    #region Award


    /// <summary>
    /// Reward and task text. Reward_TipHead and Award_TipContent use different prefixes, Reward_
    /// and Award_, for the same tip dialog group.
    /// </summary>
    public static string Reward_TipHead="提示";
    public static string Award_TipContent="提示: 日常任务在每天凌晨更新！";
    public static string Award_GetContent="恭喜您获得了如下奖励：";
    public static string Award_Content="奖励 ";
    /// <summary>
    /// Award_Gem, Award_Coin and Award_FriendPoint each hold x in place of an amount and end in a
    /// space.
    /// </summary>
    public static string Award_Gem="宝石: x个 ";
    public static string Award_Coin="金币: x ";
    public static string Award_FriendPoint="好友值: x ";
    public static string Award_AP="每日体力值全回复";
    /// <summary>
    /// Two placeholders: x for the card's star level and y for the number of cards. Both have to be
    /// replaced for the line to read correctly.
    /// </summary>
    public static string Award_Energy="x星经验卡y枚";
    public static string Award_HadGet="领取";
    public static string Award_Schedule="进度:";

    /// <summary>
    /// These empty-list messages are English for daily and achievement tasks but Japanese for
    /// activity and system rewards.
    /// </summary>
    public static string DailyAward_NoneTips="You have accomplished all daily missions today. Please check the new ones tomorrow.";
    public static string SuccessAward_NoneTips="Awesome! You have obtained all Achievements!";
    public static string ActivityAward_NoneTips="新イベント、新ボーナス只今準備中。";
    public static string SystemAward_NoneTips="現在新しいシステムボーナスはありません。";

    public static string DailyAward_AnyStage_Name="Stage";
    /// <summary>
    /// Name and task pairs follow a Name/Task suffix pattern, and each Task string holds x for its
    /// target count.
    /// </summary>
    public static string DailyAward_AnyStage_Task="Clear any stage x times";
   
    public static string DailyAward_NormalStage_Name="普通关";
    /// <summary>
    /// x is the normal stage number and y the repeat count, so the two placeholders carry different
    /// quantities.
    /// </summary>
    public static string DailyAward_NormalStage_Task="完成第x普通关卡y次";

    public static string DailyAward_EventStage_Name="活动关";
    public static string DailyAward_EventStage_Task="完成活动关x次";

    public static string DailyAward_Strength_Name="强化";
    public static string DailyAward_Strength_Red_Task="强化火属性武器x次";
    public static string DailyAward_Strength_Green_Task="强化木属性武器x次";
    public static string DailyAward_Strength_Blue_Task="强化水属性武器x次";
    public static string DailyAward_Strength_3Star_Task="强化三星武器x次";
    public static string DailyAward_Strength_4Star_Task="强化四星武器x次";
    public static string DailyAward_Strength_5Star_Task="强化五星武器x次";


    public static string DailyAward_FriendPointLottery_Name="金币抽";
    public static string DailyAward_FriendPointLottery_Task="使用金币抽x回";


    public static string DailyAward_GemLottery_Name="宝石抽";
    public static string DailyAward_GemLottery_Task="宝石抽x次";

    public static string DailyAward_Sell_Name="出售";
    /// <summary>
    /// The sell tasks fix the count at two inside the text rather than using x.
    /// </summary>
    public static string DailyAward_Sell_Red_Task="卖出两把把火属性武器";
    public static string DailyAward_Sell_Blue_Task="卖出两把水属性武器";
    public static string DailyAward_Sell_Green_Task="卖出两把木属性武器";

    public static string DailyAward_KillZombie_Name="Kill Zombies";
    public static string DailyAward_KillZombie_Task="Kill x zombies";

    public static string DailyAward_Invited_Name="受欢迎！";
    public static string DailyAward_Invited_Task="被友军邀请x次";


    public static string AchievementAward_PlayerLevel_Name="升级";
    public static string AchievementAward_PlayerLevel_Task="等级达到x级";

    public static string AchievementAward_Chapter_Name="闯关成功";
    public static string AchievementAward_Chapter_Task="完成第x章";

    public static string AchievementAward_WeaponStar_Name="武器品质";
    public static string AchievementAward_WeaponStar_Task="拥有一把x星武器";



    /// <summary>
    /// Achievement-style tasks with an x target, the same shape as the daily ones above.
    /// </summary>
    public static string Reward_WeaponLevel_Name="武器升级";
    public static string Reward_WeaponLevel_Task="武器达到x级";

    public static string Activity_RestoreAP_Name="体力值回复";
    public static string Activity_RestoreAP_Content="每天免费一次回复体力值";
    public static string ActivityAward_SignIn_Name="ログイン";
    /// <summary>
    /// SignIn and ThreeDays hold identical name and content text but remain separate fields.
    /// </summary>
    public static string ActivityAward_SignIn_Content="ログインx日目";
    public static string ActivityAward_ThreeDays_Name="ログイン";
    public static string ActivityAward_ThreeDays_Content="ログインx日目";

    public static string Reward_HadFullAP="当前体力值已满,不能领取";
    /// <summary>
    /// Reward_NormalAP_Get1 ends in a colon, Reward_NormalAP_Get2 starts with a space, and the
    /// current AP value sits between them.
    /// </summary>
    public static string Reward_NormalAP_Get1="当前体力值为:";
    public static string Reward_NormalAP_Get2=" 是否现在领取？";

    public static string Reward_Progress_BG="进度：";
    public static string Reward_RewardType_Gem="宝石: ";
    public static string Reward_RewardType_Coin="金币: ";
    public static string Reward_RewardType_FriendValue="好友值: ";

    public static string SystemAward_FirstCharge_Name="初回チャージ";
    public static string SystemAward_FirstCharge_Task="初回チャージ";
    /// <summary>
    /// x is the number of extra event-stage attempts granted.
    /// </summary>
    public static string SystemAward_FirstCharge_LimitTimes="イベントステージ挑戦回数+x";

    #endregion

    #region tips

    /// <summary>
    /// Twelve loading tips, numbered 1 through 12 with no gaps, each starting with the same "提示："
    /// prefix.
    /// </summary>
    public static string Tips_1="提示：属性相克：火克木，木克水，水克火。";
    public static string Tips_2="提示：远程怪是如此的烦人，优先解决他们！";
    public static string Tips_3="提示：Boss战不仅要讲究策略，强化武器，速战速决，更是个好办法！";
    public static string Tips_4="提示：注意血量，优先攻击靠近的敌人！";
    public static string Tips_5="提示：请记得补刀，收集怒气！";
    public static string Tips_6="提示：3、4星武器已经升到满级了？不来试试进化功能吗？";
    public static string Tips_7="提示：活动关往往提供更丰富的战利品，记得常去看看！";
    public static string Tips_8="提示：不同的武器自带不同的技能，选枪时合理组合，发挥出最高战斗力！";
    public static string Tips_9="提示：武器不厉害？试试武器强化或者技能升级吧！";
    public static string Tips_10="提示：关卡挑战失败了？何不邀请高级雇佣兵来帮忙！";
    public static string Tips_11="提示：宝石抽！获得终极武器最快捷的方式！";
    public static string Tips_12="提示：战斗时的怒气太重要了，选择属性克制僵尸的枪来获得更多怒气！";

    #endregion

    #region gun
    //weapon name in battle
    public static string Gun_Barrett="バレットM82";
    /// <summary>
    /// Gun names shown in battle, written in Japanese katakana apart from the leading ".44" of
    /// Gun_Magnum.
    /// </summary>
    public static string Gun_Striker="ストライカー";
    public static string Gun_Magnum=".44マグナム";
    public static string Gun_DesertEagle="デザートイーグル";

    public static string LackforMana="怒气值不足";

    /// <summary>
    /// ResultGetGem1 and ResultGetGem2 surround a gem count, read as 1 + count + 2.
    /// </summary>
    public static string ResultGetGem1="获得";
    public static string ResultGetGem2="个宝石！";




    #endregion


    #region notification

    /// <summary>
    /// Notification text for full AP recovery, with Notification_Tracker as a separate line.
    /// </summary>
    public static string Notification_Head="体力值";
    public static string Notification_Title="体力值全回复！";
    public static string Notification_Tracker="老尸来了";

    #endregion


    #region energy card

    /// <summary>
    /// Star-level word prefixes for three-, four- and five-star weapons.
    /// </summary>
    public static string WeaponName_3Star="制式";
    public static string WeaponName_4Star="改良";
    public static string WeaponName_5Star="精密";

    #endregion

    #region Energy Card

    /// <summary>
    /// Energy card names for one to five stars, one field per star level.
    /// </summary>
    public static string EnergyCard_1Star="能量石碎片";
    public static string EnergyCard_2Star="能量石";
    public static string EnergyCard_3Star="能量结晶";
    public static string EnergyCard_4Star="神秘水晶";
    public static string EnergyCard_5Star="能量魔方";


    #endregion

    #region lansquenet


    /// <summary>
    /// Names separated by "/". Because the string ends with a slash, string.Split('/') returns a
    /// trailing empty entry; "a/b/" splits into "a", "b" and "". Any random pick must either skip
    /// that entry or split with StringSplitOptions.RemoveEmptyEntries.
    /// </summary>
    public static string Lansquenet_Names="许二多/四爷/堤姆/泰勒/托玛士/托比/罗宾/鲁伯特/米契尔/麦尔肯/梅西/麦克/里斯特/莱昂/贾斯丁/强纳生/约翰/哈利/邓肯/杜克/查理/爱迪生/安东尼/亚瑟/爱德华/景福/景辉/景明/景天/景同/凯康/凯乐/凯泽/明辉/明杰/明旭/明远/明哲/文石/文轩/文彦/文斌/雪风/小本/子墨/子石/子真/子昂/子轩/";
    /// <summary>
    /// The three prefix lists use the same slash format with a trailing slash, so the same
    /// empty-entry rule applies when they are split.
    /// </summary>
    public static string Lansquenet_Prefix_Recruit="新兵/紧张的/才睡醒的/来报到的/欢乐的/";
    public static string Lansquenet_Prefix_Veteran="老兵/严肃的/认真的/升职的/平凡的/执着的/坚定的/果敢的/";
    public static string Lansquenet_Prefix_SpecialTroop="神枪手/优雅的/贪心的/玩坏的/爽朗的/淡定的/文艺的/靠谱的/";


    #endregion

    #region buygame

    /// <summary>
    /// Results of buying the game, with the failure text offering a retry or a return to the main
    /// menu.
    /// </summary>
    public static string BoughtGame_Success="购买成功！";
    public static string BoughtGame_Failed="购买失败，您可以选择重试，或者返回主菜单！";

    #endregion

    #region buy resurgence
    /// <summary>
    /// Two revive prompts, one paid with gems and one with money. The 2-yuan price is fixed in the
    /// text.
    /// </summary>
    public static string ResurgenceWithGem="使用宝石复活，继续消灭敌人？";
    public static string ResurgenceWithRMB="使用2元复活，继续消灭敌人？";
    #endregion


    #region Gift

    /// <summary>
    /// Gift pack names, where PlayerGiftName_3 is the nuclear bomb item.
    /// </summary>
    public static string PlayerGiftName_1="新手礼包";
    public static string PlayerGiftName_2="超值礼包";
    public static string PlayerGiftName_3="核武器";

    public static string NewPlayerGift="恭喜您，购买新手礼包成功！";
    public static string GenericGift="恭喜您，购买超值礼包成功！";
    public static string BuyGiftFail="购买礼包失败，您可以再次尝试！";
    /// <summary>
    /// x is the number of bombs bought.
    /// </summary>
    public static string BuyItemOver="恭喜您，购买x个核弹成功！";
    public static string Gift_BuyIt="已购买";

    public static string WeaponShop_TipHead="购买武器";
    /// <summary>
    /// x holds the price in yuan. The weapon name is not part of the string, so anything appended
    /// goes after "购买".
    /// </summary>
    public static string WeaponShop_Content="确定花费x元购买";

    /// <summary>
    /// The prices, original values and pack contents are literal text. If a pack changes, these
    /// lines and the three-line variants below must be edited together.
    /// </summary>
    public static string Tips_NewPlayerGift="福利降临！只要0.1元,就能把原价5元的新手礼包(宝石*40、金币*2000、奖励翻倍*10)带回家！限购1次！";
    public static string Tips_NormalPlayerGift="福利降临！只要12元,就能把原价30元的超值礼包(宝石*500、能量卡*3、奖励翻倍*20、核弹*5)带回家！";
    public static string Tips_BombGift="福利降临！只要4元,就能把核弹x4带回家！现在就购买吧！";

    /// <summary>
    /// Shorter three-line versions of the same offers, one field per displayed line for each gift.
    /// </summary>
    public static string Tips_NewGift_Line1="新手礼包大优惠！";
    public static string Tips_NewGift_Line2="原价5元的新手礼包，现在只要0.1元！";
    public static string Tips_NewGift_Line3="限购1次，现在就来购买吧！";
    public static string Tips_NormalGift_Line1="最新优惠活动！";
    public static string Tips_NormalGift_Line2="只需12元就能获得价值30元的超值礼包！";
    public static string Tips_NormalGift_Line3="心动了吗，赶快来买吧！";
    public static string Tips_BombGift_Line1="战斗好像很困难的样子？";
    public static string Tips_BombGift_Line2="使用核弹来摧毁那些讨厌的僵尸吧！";
    public static string Tips_BombGift_Line3="4枚核弹仅需4元，快来抢购哦！";

    #endregion


    #region 商店



    /// <summary>
    /// A fixed "1 minute" label, unlike Chapter_Activity_Min, which holds the unit alone.
    /// </summary>
    public static string Chapter_Activity_OneMin="1分钟";

    //武器商店
    public static string Monopolize_WeaponName="限定武器: ";
    /// <summary>
    /// The 30-draw guarantee and the daily refresh are stated only in text.
    /// </summary>
    public static string Monopolize_Description_1="30回内必定获得限定武器";
    public static string Monopolize_Description_2="限定武器与回数每天凌晨刷新";

    public static string NormalGems_Description="可获得3星及以上武器，想要获得心仪的武器吗？快来试试吧！";
    public static string NormalCoins_Dexcription="可获得1~3星武器，还有用于武器强化的经验卡和进化素材！";
    public static string NormalCoins_Dexcription_1="物品描述:";

    public static string Gahsapon_Unique_Time="回";
    public static string Gashapon_Unique_Content_Line1="独占";
    /// <summary>
    /// Gashapon_Unique_Content_Line2 holds x for the draws left, and Line3 holds x for the current
    /// draw count. Gahsapon_Unique_Time is the bare draw unit.
    /// </summary>
    public static string Gashapon_Unique_Content_Line2="x回后，必定获得！";
    public static string Gashapon_Unique_Content_Line3="现在的回数：x回";

    /// <summary>
    /// Names of the three gacha pools: coin, rare and exclusive.
    /// </summary>
    public static string Gashapon_One_Name="金币武器库";
    public static string Gashapon_Two_Name="稀有武器库";
    public static string Gashapon_Three_Name="独占武器库";

    public static string Gashapon_OneTitle="星";
    /// <summary>
    /// Element tags for fire, water and wood, each wrapped in parentheses.
    /// </summary>
    public static string Gashapon_Fire="(火)";
    public static string Gashapon_Water="(水)";
    public static string Gashapon_Green="(木)";

    public static string ShopTip_Lock="商店还未解锁！";
    /// <summary>
    /// Each gem offer states its amount and price inside the text. The _1 variants drop the "go to
    /// the shop" phrase.
    /// </summary>
    public static string ShopBuyed_1000="宝石不足，去商店购买一些吧！获得1000宝石，仅需20元！";
    public static string ShopBuyed_500="宝石不足，去商店购买一些吧！获得500宝石，仅需12元！";
    public static string ShopBuyed_200="宝石不足，去商店购买一些吧！获得200宝石，仅需6元！";
    public static string ShopBuyed_1000_1="宝石不足，获得1000宝石，仅需20元！";
    public static string ShopBuyed_200_1="宝石不足，获得200宝石，仅需6元！";




    #endregion

}
