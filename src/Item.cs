/*
 * Draws one reel item by showing the sprite that matches its type and, for gold or gem items, a
 * label with the amount.
 */
using UnityEngine;

public class Item : ItemBase
{
    public SpriteRenderer[] itemSprites;
    public SpriteText text_GoldNum;
    public SpriteText text_GemNum;

    void Start()
    {
        
    }

    public override void InitItem(ItemInfo info)
    {
        text_GemNum.gameObject.SetActive(false);
        text_GoldNum.gameObject.SetActive(false);

        for (int i = 0, t = itemSprites.Length; i < t; i++)
        {
            itemSprites[i].enabled = false;
        }
        // itemSprites is indexed by the enum's integer value, so the array must follow Item_Type
        // order. Example: a Gem with Num 80 shows the gem sprite and "80".
        itemSprites[((int)info.type)].enabled = true;
        if (info.type.Equals(Item_Type.Gold))
        {
            text_GoldNum.Text = "" + info.Num;
            text_GoldNum.gameObject.SetActive(true);
        }
        if (info.type.Equals(Item_Type.Gem))
        {
            text_GemNum.Text = "" + info.Num;
            text_GemNum.gameObject.SetActive(true);
        }
    }
}
