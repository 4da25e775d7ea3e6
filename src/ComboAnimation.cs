/*
 * Plays this object's Animation component once through the private PlayComboAnimation method.
 */
using UnityEngine;

public class ComboAnimation : MonoBehaviour
{
	public Animation Shake;
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	private void PlayComboAnimation()
	{
		base.animation.wrapMode = WrapMode.Once;
		base.animation.Play();
	}
}
