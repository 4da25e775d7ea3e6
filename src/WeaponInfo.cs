/// <summary>
/// One weapon handed over for sale: id is its bag id in the package (the unique serial of the owned
/// weapon), weaponid its identifier (Weapon.GetWeaponIdentifier); kind, level and rarity price it
/// in GameConstant.getWeaponSell.
/// </summary>
public class WeaponInfo
{
    public int id;              // 唯一序列号 (背包编号)
    public string weaponid;     // 武器标识
    public int kind;
    public int level;
    public int rarity;
}
