/*
 * Reward window for a map place popup. open moves it under the scene's PopupRoot object, copies
 * that layer onto itself and plays every animation. close reverses them and enables Update, which
 * waits until all of them report finished, then moves the window back under its earlier parent and
 * hides it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania
{
	namespace Map
	{
		public class PlacePopupWindow : MonoBehaviour
		{
			/// <summary>
			/// Follows whether the object is active: open activates it and Update's finish step
			/// deactivates it.
			/// </summary>
			public bool is_animation{ get{ return gameObject.activeSelf; } }
		
			[SerializeField]
			private List< BaseAnimation >		animation_list_ 			= null;
			[SerializeField]
			private TextMesh					message_ 					= null;
			[SerializeField]
			private ItemIcon					icon_ 						= null;
			[SerializeField]
			private PrizeCharacterIcon			character_ 					= null;
			[SerializeField]
			private tk2dSprite					open_function_sprite_ 		= null;
			
			private Transform					owner_ 						= null;
			
			public void setWindow( MapPlacePopup in_data )
			{
				message_.text = in_data.message;
				
				// Prizeをアイコンに変換してWindow内に表示する。
				_setItem( in_data.prize );
			}
			
			public void open( int in_position_y )
			{
				gameObject.SetActive( true );
				// Kept off while opening so the end check in Update only runs after close.
				enabled = false;
				// The earlier parent is remembered so Update can put the window back after
				// closing.
				owner_ = transform.parent;
				
				GameObject popup_root = GameObject.Find( "PopupRoot" );
				transform.parent = popup_root.transform;
				gameObject.layer = popup_root.layer;
				ScriptHelper.SetLayerAllChildren( gameObject.transform, gameObject.layer );
				
				Transform tr = transform;
				tr.localPosition = new Vector3( 0, in_position_y, -7 );
				
				// アニメーション開始
				foreach( BaseAnimation val in animation_list_ )
				{
					val.play();
				}
			}
			
			public void close()
			{
				// アニメーション リバース開始
				foreach( BaseAnimation val in animation_list_ )
				{
					val.reverse();
				}
				
				enabled = true;
			}
			
			private void Awake()
			{
				enabled = false;
			}
		
			private void Update()
			{
				// Starts true, so an empty animation list finishes on the first frame.
				bool is_reverse_end = true;
				foreach( BaseAnimation val in animation_list_ )
				{
					if( val.isEnd() == false )
					{
						is_reverse_end = false;
						break;
					}
				}
				
				if( is_reverse_end == true )
				{
					transform.parent = owner_;
					gameObject.SetActive( false );
					enabled = false;
				}
			}
			
			private void _setItem( PrizeData in_prize_data )
			{
				icon_.gameObject.SetActive( false );
				character_.gameObject.SetActive( false );
				open_function_sprite_.gameObject.SetActive( false );
				
				// Feature unlocks show a sprite picked by name list index, characters use the
				// character icon, and every other type falls back to the item icon.
				if( in_prize_data.type == GameDef.PRIZE_TYPE_OPEN )
				{
					open_function_sprite_.gameObject.SetActive( true );
				
					List< string > icon_list = MapMain.instance.open_function_icon_name_list;
					open_function_sprite_.spriteId = open_function_sprite_.GetSpriteIdByName( icon_list[ in_prize_data.id ] );
				}
				else if( in_prize_data.type == GameDef.PRIZE_TYPE_CHARACTER || in_prize_data.type == GameDef.PRIZE_TYPE_CHARACTER_GROWTH ){
					character_.gameObject.SetActive( true );
					character_.setCharacter( in_prize_data.id );
				}
				else{
					icon_.gameObject.SetActive( true );
					icon_.setItem( in_prize_data );
				}
				
				
			}
			
			private PrizeData _getDebugPrizeData()
			{
				return new PrizeData{ type = GameDef.PRIZE_TYPE_CHARACTER, id = 3000300, num = 1 };
			}
		}
	}
}
