/// <summary>
/// Box quality of a drop, the same numbers as DropItem.rarity: 1 white (normal) box, 2 silver box,
/// 3 gold box.
/// </summary>
public enum WEAPON_QUALITY
{
    NORMAL = 1,
    SILVERY = 2,
    GOLDEN = 3,
}
