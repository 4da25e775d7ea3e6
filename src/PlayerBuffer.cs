/*
 * Plays the skill-release effect for a weapon color on one sprite animation; NONE stops every
 * clip, and a color without a case changes nothing.
 */
using UnityEngine;
using EasyMotion2D;
public class PlayerBuffer : MonoBehaviour {

	public SpriteAnimation animation;
	public void PlayAnim (WEAPON_COLOR _color)
	{
		switch (_color)
		{
		case WEAPON_COLOR.NONE:
			animation.StopAll();
			break;
		case WEAPON_COLOR.RED:
			animation.Play("ReleaseSkill_Fire");
			break;
		case WEAPON_COLOR.BLUE:
			animation.Play("ReleaseSkill_Ice");
			break;
		case WEAPON_COLOR.GREEN:
			animation.Play("ReleaseSkill_Thunder");
			break;
		case WEAPON_COLOR.WHITE:
			animation.Play("ReleaseSkill_Gold");
			break;
		default:
			break;
		}
	}
}
