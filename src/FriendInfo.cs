/*
 * One other player as the social and helper lists show him: friends, friend requests, strangers
 * and the helpers offered before a stage (GameRunningData's FriendInfo dictionaries, keyed by
 * friendId). weaponId is a weapon identifier for WeaponFactory; weapon caches the weapon built
 * from it. Hired helpers (LansquenetSystem) also carry their lansquenetType; Recruit (0) is the
 * default.
 */

public class FriendInfo
{
	public string friendId;
	public string name;
	public int level;

	/// <summary>
	/// 1 好友, 0 陌生人或请求者
	/// </summary>
	public int isFriend;
	public int state;

	/// <summary>
	/// "yyyy-MM-dd HH:mm:ss"
	/// </summary>
	public string lastLoginTime;

	/// <summary>
	/// 距上次登录的时间 "hh:mm:ss"
	/// </summary>
	public string intervalLoginTime;

	public string weaponId;
	public Weapon weapon;

	public LansquenetType lansquenetType;

	public FriendInfo()
	{
		friendId = string.Empty;
		name = string.Empty;
		lastLoginTime = string.Empty;
		intervalLoginTime = string.Empty;
		weaponId = string.Empty;
	}
}
