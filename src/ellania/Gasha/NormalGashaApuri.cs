/*
 * Colours the gacha effect sprite from the draw's best rarity. At Start it reads GashaResultData
 * from the scene parameter and picks blue, purple or gold. It then tints the sprite with the
 * matching filter colour, swaps the background sprite and activates only the matching panel
 * effect. _change_color applies a fixed choice without randomness, and any animation event swaps
 * the renderer to the overlay material.
 */
using UnityEngine;

namespace ellania.Gasha
{
	public class NormalGashaApuri : MonoBehaviour
	{
		enum ApuriColor
		{
			Blue,
			Purple,
			Gold,
			Max
		};
		
		[SerializeField]
		private Material overlay_material_;

		[SerializeField]
		private Color[] filter_colors_;

		[SerializeField]
		private tk2dSprite background_;

		// 0:青、1:紫、2:金
		[SerializeField]
		private GameObject[] panel_effect_;
		
		private tk2dSpriteAnimator animator_;
		
		private void _play_anim(string name)
		{
			animator_.Play(name);
			
		}
		
		private void _change_layer( string name )
		{
			int layer = LayerMask.NameToLayer(name);
			gameObject.layer = layer;
		}
		
		// 星５なら70%、星４なら30%で金色、残りは紫。
		// 星３は紫、それ以外は青になります。
		private void _init_color()
		{
			GashaResultData gasha_result = GameSystem.scene_manager.getParameter() as GashaResultData;
			
			int rarity = gasha_result.best_rarity_;
			// Rarities above SSR are treated as SSR.
			if( rarity > GameDef.RARITY_SSR )
			{
				rarity = GameDef.RARITY_SSR;
			}
			
			ApuriColor apuri_color = ApuriColor.Blue;
			int color_rand = Random.Range(0,100);
			// R is purple. SR is purple when the 0–99 roll is below 70 and gold otherwise (30%).
			// SSR is purple below 30 and gold otherwise (70%). Any other rarity stays blue.
			switch( rarity )
			{
			case GameDef.RARITY_R:
					apuri_color = ApuriColor.Purple;
				break;
				
			case GameDef.RARITY_SR:
					if( color_rand < 70 )
					{
						apuri_color = ApuriColor.Purple;
					}
					else
					{
						apuri_color = ApuriColor.Gold;
					}
				break;
				
			case GameDef.RARITY_SSR:
					if( color_rand < 30 )
					{
						apuri_color = ApuriColor.Purple;
					}
					else
					{
						apuri_color = ApuriColor.Gold;
					}
				break;
				
			default:
				
				break;
			}
			
			Debug.Log( "init_color:rarity=" + rarity + " color=" + apuri_color );
			
			gameObject.GetComponent<tk2dBaseSprite>().color = filter_colors_[ (int)apuri_color ];
			
			// 背景を変える
			int i = 0;
			// Blue, purple and gold select the sprites "gasha_bg06", "gasha_bg00" and
			// "gasha_bg07".
			switch( apuri_color )
			{
				case ApuriColor.Blue:
						i = 6;
					break;
					
				case ApuriColor.Purple:
						i = 0;
					break;
					
				case ApuriColor.Gold:
						i = 7;
					break;
			}
			background_.SetSprite( "gasha_bg0" + i.ToString() );
			
			// panel
			for( int ii = 0; ii < panel_effect_.Length; ii++ )
			{
				bool active = false;
				if( (int)apuri_color == ii )
				{
					active = true;
				}
				// Entry ii is active only when ii equals the colour index; entries past index 2
				// are always off.
				panel_effect_[ii].SetActive( active );
			}
		}
		
		private void _change_color()
		{
			GashaResultData gasha_result = GameSystem.scene_manager.getParameter() as GashaResultData;
			int rarity = gasha_result.best_rarity_;
			
			ApuriColor apuri_color = ApuriColor.Blue;
			// Rarities at or above SR give gold, exactly R gives purple, and lower ones give blue.
			if( rarity >= GameDef.RARITY_SR )
			{
				apuri_color = ApuriColor.Gold;
			}
			else if( rarity == GameDef.RARITY_R )
			{
				apuri_color = ApuriColor.Purple;
			}
			Debug.Log( "change_color:rarity=" + rarity + " color=" + apuri_color );
			
			gameObject.GetComponent<tk2dBaseSprite>().color = filter_colors_[ (int)apuri_color ];
		}

		private void AnimationEventDelegate( tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum )
		{
			gameObject.renderer.material = overlay_material_;
		}
		
		#region MonoBehaviour methods.
		private void Awake()
		{
			animator_ = gameObject.GetComponent<tk2dSpriteAnimator>();
			
			tk2dAnimatedSprite animator_sprite = gameObject.GetComponent<tk2dAnimatedSprite>();
			animator_sprite.animationEventDelegate = AnimationEventDelegate;
		}
		
		private void Start()
		{
			_init_color();
		}
		#endregion
	}
}
