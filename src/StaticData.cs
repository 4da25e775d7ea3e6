/// <summary>
/// Store products of the legacy coin/gem shop (ShopManager): IAP_IDs[i] is the product id and
/// Purduct_Number[i] what it gives; entries 0-2 give coins, 3-5 gems. The ids are the billing SKUs
/// of PayGoogle where one exists.
/// </summary>
public static class StaticData
{
    public static string[] IAP_IDs = new string[] {
        "coins1",           // 金币
        "coins2",
        "coins3",
        "gems1",            // 宝石
        "gems2",
        "gems3",
    };

    public static int[] Purduct_Number = new int[] {
        80000,
        180000,
        400000,
        20,
        120,
        400,
    };
}
