/*
 * Base for reel items. ItemManager instantiates it and calls InitItem, which subclasses override.
 */
using UnityEngine;

public class ItemBase : MonoBehaviour 
{
    public virtual void InitItem(ItemInfo info)
    {
        
    }
}
