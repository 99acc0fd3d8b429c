/*
 * Sets a tk2d sprite icon for a character, an item or a shop entry by building a sprite name, and
 * picks the matching frame sprite when a frame is present.
 */
using UnityEngine;

namespace ellania
{
	public class GraphicIcon : BaseIcon
	{
		public void setCharacter( CardEntity in_card_entity ) {
			// Looks the card up again by card_id, so the icon uses that card's base_id.
			CardData data = GameSystem.instance.game_data.getCard( in_card_entity.base_.card_id ) ;
			setCharacter( data.base_id );
		}

		protected void setCharacter( int in_character_id ) {
			// The sprite name is "icon" plus the id padded to eight digits; for example, 123 gives
			// icon00000123.
			main_.spriteId = main_.GetSpriteIdByName( "icon" + in_character_id.ToString( "D8" ) );
			if ( null != frame_ ) {
				frame_.spriteId = frame_.GetSpriteIdByName( "character_frame0" );
			}
		}

		public void setItem( ItemData in_item_data ) {
			setItem( in_item_data.item_id );
		}

		public void setItem( int in_item_id ) {
			// D2 pads to at least two digits; for example, 7 gives item_icon_07, and 123 stays
			// item_icon_123.
			main_.spriteId = main_.GetSpriteIdByName( "item_icon_" + in_item_id.ToString( "D2" ) );
			if ( null != frame_ ) {
				frame_.spriteId = frame_.GetSpriteIdByName( "item_icon_empty" );	
			}
		}

		public void setShopIcon( ShopItemData in_item_data ) {
			setShopIcon( in_item_data.image_icon );
		}

		public void setShopIcon( string in_image_icon ) {
			main_.spriteId = main_.GetSpriteIdByName( in_image_icon );
			if ( null != frame_ ) {
				frame_.spriteId = frame_.GetSpriteIdByName( "item_icon_empty" );	
			}
		}

		private void Awake() {
			main_ = main_object_.GetComponent<tk2dSprite>() ;
		}
	}
}
