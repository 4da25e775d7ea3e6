/*
 * Plays the box-opening animation for one dropped item and, when that animation calls back,
 * reveals the reward. PlayMyAnim must run first because AnimationCallback reads the stored
 * dropItem. The callback hides the box mesh, fills the coin or friend value label, and spawns a
 * copy of Item with only the child for the item type shown.
 */
using UnityEngine;
public class OpenBoxListener : MonoBehaviour {

	public GameObject sprite;

	public MeshRenderer meshRender;

	public Animation animation;

	private DropItem dropItem;
	
	public GameObject Item;
	
	public Animation itemAnimation;
	
	public SpriteText coins,friendValue;

	void Start()
	{
		sprite.SetActiveRecursively (false);
		meshRender = GetComponent<MeshRenderer> ();
	}
	
	//开箱动画
	public void PlayMyAnim (DropItem _dropItem)
	{
		animation.Play ();
		
		dropItem = _dropItem;
	}

	//动画播放完毕后的回调方法，显示物品或者道具的动画
	public void AnimationCallback ()
	{
		sprite.SetActiveRecursively (true);
		meshRender.enabled = false;
		switch (dropItem.type)
		{
		case DROP_TYPE.Weapon:
			coins.Text = string.Empty;
			friendValue.Text = string.Empty;
			break;
		case DROP_TYPE.Coin:
			coins.Text = dropItem.dropItem;
			friendValue.Text = string.Empty;
			break;
		case DROP_TYPE.FriendValue:
			coins.Text = string.Empty;
			friendValue.Text = dropItem.dropItem;
			break;
		case DROP_TYPE.Gem:
			coins.Text = string.Empty;
			friendValue.Text = string.Empty;
			break;
		case DROP_TYPE.Material:
			coins.Text = string.Empty;
			friendValue.Text = string.Empty;
			break;
		}
		GameObject item = Instantiate (this.Item, new Vector2 (transform.position.x, 0), Quaternion.identity) as GameObject;
		item.transform.parent = this.Item.transform.parent;
		item.transform.localPosition = new Vector3 (transform.localPosition.x, -25,-20);
		//先把所有变为不可见
		for (int i=0;i<item.transform.childCount; i++)
		{
			item.transform.GetChild (i).gameObject.SetActiveRecursively (false);
		}
		// Children are picked by index: 3 for weapons and materials, 2 for coins and friend value,
		// and 1 for gems.
		switch (dropItem.type)
		{
		case DROP_TYPE.Weapon:
		case DROP_TYPE.Material:
			item.transform.GetChild (3).gameObject.SetActiveRecursively (true);
			PackedSprite ps = item.transform.GetChild (3).GetComponent<PackedSprite > ();
			// Rarities 1, 2 and 3 play animations 0, 1 and 2; any other rarity leaves the sprite
			// as it is.
			switch (dropItem.rarity)
			{
			case 1:
				ps.PlayAnim(0);
				break;
			case 2:
				ps.PlayAnim(1);
				break;
			case 3:
				ps.PlayAnim(2);
				break;
			}
			break;
		case DROP_TYPE.Coin:
			item.transform.GetChild (2).gameObject.SetActiveRecursively (true);
			break;
		case DROP_TYPE.FriendValue:
			item.transform.GetChild (2).gameObject.SetActiveRecursively (true);
			break;
		case DROP_TYPE.Gem:
			item.transform.GetChild (1).gameObject.SetActiveRecursively (true);
			break;
		}
		itemAnimation.Play ();
	}
}
