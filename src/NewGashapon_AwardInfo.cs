/*
 * Carries what one lottery result granted: gems, gold, friend points and fatigue gains, a new
 * weapon, and energy cards with their count. The constructor zeroes every amount and sets no
 * weapon.
 */
using UnityEngine;

/// <summary>
/// 扭蛋服务器返回数据结构体
/// </summary>
public class NewGashapon_AwardInfo {

    public int gems;              // 获得的魔力
    public int gold;              // 获得的金币
    public int friendPoint;       // 获得的友情点
    public int fatigue;           // 获得的体力
    public Weapon newWeapon;      // 获得的新武器
    public string energyCard;     // 获得的新能量卡
    public int energyCardCount;

    public NewGashapon_AwardInfo()
    {
        gems = 0;
        gold = 0;
        friendPoint = 0;
        fatigue = 0;
        energyCardCount = 0;
        energyCard = string.Empty;
        newWeapon = null;
    }
}
