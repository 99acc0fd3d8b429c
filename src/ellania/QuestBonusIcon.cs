/*
 * Shows a quest bonus prize either as a feature unlock sprite, picked from the map's icon name
 * list by prize id, or as an item icon.
 */
using UnityEngine;

namespace ellania
{
	namespace Map
	{
		public class QuestBonusIcon : MonoBehaviour
		{
			[SerializeField]
			private ItemIcon			item_icon_					= null;
			
			[SerializeField]
			private tk2dSprite			open_function_icon_sprite_	= null;
			
			public void setIcon( PrizeData in_prize_data )
			{
				item_icon_.gameObject.SetActive( false );
				open_function_icon_sprite_.gameObject.SetActive( false );
			
				if( in_prize_data.type == GameDef.PRIZE_TYPE_OPEN )
				{
					open_function_icon_sprite_.gameObject.SetActive( true );
					_setIcon( in_prize_data.id );
				}
				else
				{
					item_icon_.gameObject.SetActive( true );
					// Battle pieces are drawn from the icon type in their master record rather
					// than from the prize itself.
					if( in_prize_data.type == GameDef.PRIZE_TYPE_BATTLEPIECE )
					{
						BattlepieceBase battlepiece_data = GameSystem.master_storage.getBattlepiece( in_prize_data.id );
						item_icon_.setItem( GameDef.PRIZE_TYPE_BATTLEPIECE, battlepiece_data.icon_type );
					}
					else
					{
						item_icon_.setItem( in_prize_data );
					}
				}
			}
			
			private void _setIcon( int in_id )
			{
				System.Collections.Generic.List<string> icon_list = MapMain.instance.open_function_icon_name_list;
				// The prize id indexes the name list directly; an id past its end throws.
				open_function_icon_sprite_.spriteId = open_function_icon_sprite_.GetSpriteIdByName( icon_list[ in_id ] );
			}
		}
	}
}
