/// <summary>
/// How an evolution is paid (C2SManager.WeaponEvolution reads it as an int): 0 pays gold with the
/// materials, any other value pays gems for the missing ones.
/// </summary>
public enum RequestType
{
    UseMaterial = 0,        // 消耗材料和金币
    RealMoney = 1,          // 消耗宝石
}
