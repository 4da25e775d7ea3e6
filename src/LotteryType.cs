/// <summary>
/// Kind of a won item shown after the result or the gashapon (LotteryItemInfo.type): 0 a weapon,
/// 1 a material.
/// </summary>
public enum LotteryType
{
    Weapon = 0,
    Material = 1,
}
