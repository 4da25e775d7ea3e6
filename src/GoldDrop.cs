/*
 * A gold item that appears at the drop point and plays its animation with a shadow for one second.
 * It then flies toward destination while shrinking, calls the callback and deactivates itself so
 * the pool can reuse it.
 */
using System.Collections;
using UnityEngine;

public class GoldDrop : DropItemBase
{
	public Animation animation;
	
	public float speed;
	
	public Vector3 destination;
	
	public GameObject shadow;
	
	public override void Drop(Vector2 _position, DropCallBack _callback)
	{
		this.shadow.SetActive(true);
		base.transform.position = _position;
		this.animation.Play();
		base.StartCoroutine(this.transAnim(_callback));
	}
	
	private IEnumerator transAnim(DropCallBack _callback)
	{
		base.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(1f);
		this.shadow.SetActive(false);
		Vector2 dir = (this.destination - base.transform.position).normalized;
		// The vertical gap, truncated to whole units, used to scale the item by its progress.
		float distance = (int)(this.destination.y - base.transform.position.y);
		Vector2 trans = Vector2.zero;
		float transY = 0f;
		float scale = 1f;
		// Moves until it is within 10 units below destination.y; the loop runs only while the item
		// is below its target.
		while (base.transform.position.y <= this.destination.y - 10f)
		{
			trans = dir * Time.deltaTime * this.speed;
			transY += trans.y;
			// Shrinks with vertical progress but never below 0.8; for example, with distance 100
			// the scale is 0.9 after 10 units and stays at 0.8 from 20 units on.
			scale = 1f - transY / distance;
			scale = ((scale >= 0.8f) ? scale : 0.8f);
			base.transform.localScale = new Vector2(scale, scale);
			base.transform.Translate(trans);
			yield return new WaitForSeconds(Time.deltaTime);
		}
		if (_callback != null)
		{
			_callback();
		}
		base.gameObject.SetActive(false);
		yield break;
	}
}
