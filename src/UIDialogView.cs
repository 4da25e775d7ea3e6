/*
 * Lighting drives a beam: a LineRenderer spans two points, a sprite sits at its far end, and the
 * material scrolls through four quarter-height bands of its texture. SetColor plays the red, blue
 * or green animation, with red for any other value; SetEnable shows or hides the sprite and line
 * together.
 */
using UnityEngine;

using RestClient.Core;
using XMLModel;


	
	
	public class UIDialogViewControl:MonoBehaviour
	{					
	

	}

	public class Lighting:MonoBehaviour
	{
		
		LineRenderer line;
		public EasyMotion2D.SpriteRenderer render;
		public EasyMotion2D.SpriteAnimation animation;
		
		void Awake()
		{
			// A height scale of 0.25 shows one quarter of the texture at a time.
			this.renderer.material.mainTextureScale = new Vector2(1, 0.25f);
			line = this.GetComponent<LineRenderer>();
		}
		
		public void SetColor(WEAPON_COLOR _color)
		{
			switch(_color)
			{
				case WEAPON_COLOR.RED:
					animation.Play("Lighting -RSlow");
					break;
				case WEAPON_COLOR.BLUE:
					animation.Play("Lighting -BSlow");
					break;
				case WEAPON_COLOR.GREEN:
					animation.Play("Lighting -GSlow");
					break;
				default:
					animation.Play("Lighting -RSlow");
					break;
			}
		}

		public void SetPosition(int _index,Vector3 _position)
		{
			line.SetPosition(_index,_position);
			// The sprite follows the line's second point.
			if(_index == 1)
				this.render.gameObject.transform.position = _position;
		}
		
		public void SetEnable(bool _enable)
		{
			this.render.enabled = _enable;	
			this.line.renderer.enabled = _enable;
		}
		
		private int FrameCount;
		void Update()
		{
			
			// Every fourth frame the offset steps a quarter: 0, 0.25, 0.5, 0.75, then back to 0.
			if(Time.frameCount%4 == 0)
			{
				if( FrameCount >= 4 )
					FrameCount = 0;
				this.renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0.25f * FrameCount));
				FrameCount++;
			}	
		}
		
		private int i = 1;
	}
