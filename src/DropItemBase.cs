/*
 * Base for droppable items; Drop does nothing here, and subclasses such as GoldDrop override it.
 */
using UnityEngine;

public class DropItemBase : MonoBehaviour 
{
	public virtual void Drop(Vector2 _position, DropCallBack _callback)
	{
	}
}
