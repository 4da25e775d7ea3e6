/// <summary>
/// Plain data for one reel item: its type and amount.
/// </summary>
public class ItemInfo
{
    public Item_Type type;
    public int Num;
}

public class Iteminfo2 : ItemInfo
{
    public int XXX;
}
