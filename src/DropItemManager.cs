/*
 * Pools drop-item objects for each DROP_ITEM kind and plays their drop. Start builds one queue per
 * prefab, keying kind i to dropItemSprites[i], so the enum order must match the array order.
 * DropItem reuses the oldest pooled object once it has gone inactive and otherwise instantiates a
 * new one. It then puts the object back at the end of the queue before calling its Drop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DropItemManager : MonoBehaviour
{
	public static DropItemManager instance;
	
	private Dictionary<DROP_ITEM, Queue<DropItemBase>> pool;
	
	public DropItemBase[] dropItemSprites;
	
	private void Start()
	{
		DropItemManager.instance = this;
		this.pool = new Dictionary<DROP_ITEM, Queue<DropItemBase>>();
		int i = 0;
		int num = this.dropItemSprites.Length;
		while (i < num)
		{
			this.pool.Add((DROP_ITEM)i, new Queue<DropItemBase>());
			i++;
		}
	}
	
	public void DropItem(DROP_ITEM _item, Vector2 _position, DropCallBack _callback)
	{
		Queue<DropItemBase> queue = this.pool[_item];
		DropItemBase obj = null;
		// Only the head of the queue is checked; if it is still active, a new instance is made
		// even when later ones are free.
		if (queue.Count != 0 && queue.Peek() != null && !queue.Peek().gameObject.activeSelf)
		{
			obj = queue.Dequeue();
		}
		else
		{
			// New instances appear at x 1000, y 1000 with the prefab's z until Drop moves them.
			obj = (UnityEngine.Object.Instantiate(this.dropItemSprites[(int)_item], new Vector3(1000f, 1000f, this.dropItemSprites[(int)_item].transform.position.z), Quaternion.identity) as DropItemBase);
		}
		
		obj.gameObject.SetActive(true);
		// Every used object goes back to the tail, so the queue cycles through all instances.
		queue.Enqueue(obj);
		
		obj.Drop(_position, _callback);
	}
}
