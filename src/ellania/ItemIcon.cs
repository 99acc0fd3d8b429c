/*
 * Shows a prize icon: characters wait for the shared icon atlas, while battle pieces, abilities
 * and items set a sprite on a second sprite object right away. Prizes of type 2 leave the icon as
 * it is.
 */
using UnityEngine;

namespace ellania
{
	public class ItemIcon : BaseIcon
	{
		public enum IconTypes { Character = 1 }	// the in_type of setItem (1: a character's icon)

		[SerializeField] tk2dSprite item_main_ = null;
		[SerializeField] tk2dSprite rarity_number_ = null;

		private int character_id_ ;
		private bool is_load_end_ = false ;

		/// <summary>
		/// Wraps the type and id in a fresh PrizeData and takes the same path as the other
		/// overload.
		/// </summary>
		public void setItem( int in_type , int in_id ) {
			PrizeData data = new PrizeData();
			data.id = in_id;
			data.type = in_type;
			setItem( data ) ;
		}

		public void setItem( PrizeData in_prize_data ) {
			// Covers calls made before Awake has run.
			if ( null == main_ ) {
				main_ = main_object_.GetComponent<tk2dSprite>() ;
			}
			// Reset before the atlas callback is queued: with the atlas already loaded, the callback
			// runs at once and sets the flag to true.
			is_load_end_ = false ;
			if ( in_prize_data.type == 1 ||  in_prize_data.type == 2 ) {
				if ( in_prize_data.type == 2 ) { // チケットはアイコンを出さない
					return;
				}
				character_id_ = in_prize_data.id ;
				GameSystem.instance.icon_manager.addUpdateCallback( this.loadCallback ) ;
			} else if ( in_prize_data.type == GameDef.PRIZE_TYPE_BATTLEPIECE ) { // ガチャピース対応追加
				_setPiece( in_prize_data.id ) ;
			} else if ( in_prize_data.type == GameDef.PRIZE_TYPE_ABILITY ) {
				_setAbility( in_prize_data.id ) ;
			} else {
				_setItem( in_prize_data.id );
			}
		}

		/// <summary>
		/// Called by IconManager once the atlas exists; is_load_end_ becomes true only here, so
		/// isLoadEnd stays false for non-character prizes.
		/// </summary>
		public void loadCallback( tk2dSpriteCollectionData in_data ) {
			main_.SetSprite( in_data , 0 ) ;
			_setCharacter( character_id_ );
			is_load_end_ = true ;
		}

		public bool isLoadEnd() {
			return is_load_end_ ;
		}

		private void Awake() {
			main_ = main_object_.GetComponent<tk2dSprite>() ;
		}

		private void _setCharacter( int in_character_id ) {
			// An id of 0 leaves the sprites as they are.
			if ( in_character_id == 0 ) { return ; }

			main_.gameObject.SetActive( true );
			item_main_.gameObject.SetActive( false );

			var l_character = GameSystem.master_storage.getCharacter( in_character_id );
			
			// Uses the character's base_id padded to eight digits, the same naming GraphicIcon
			// uses.
			main_.spriteId = main_.GetSpriteIdByName( "icon" + l_character.base_id.ToString( "D8" ) );

			if ( null == rarity_number_ ) {
				Debug.LogWarning(" rarity_number_ is null !! ") ;
				return ;
			}

			// The rarity is appended without padding; for example, rarity 5 gives
			// system_italic_number5.
			rarity_number_.spriteId = rarity_number_.GetSpriteIdByName( "system_italic_number" + l_character.rarity ) ;
		}

		private void _setItem( int in_item_id ) {
			main_.gameObject.SetActive( false );
			item_main_.gameObject.SetActive( true );

			// "item_icon_" plus the id padded to at least two digits; for example, 3 gives
			// item_icon_03.
			item_main_.spriteId = item_main_.GetSpriteIdByName( "item_icon_" + in_item_id.ToString( "D2" ) );
			if ( null != frame_ ) {
				frame_.spriteId = frame_.GetSpriteIdByName( "item_frame" ) ;	
			}
		}

		private void _setAbility( int in_ability_id ) {
			main_.gameObject.SetActive( false );
			item_main_.gameObject.SetActive( true );

			var l_ability = GameSystem.master_storage.getAbility( in_ability_id );
			// The sprite follows the ability's type from master data, not the ability id.
			item_main_.spriteId = item_main_.GetSpriteIdByName( "ability_icon_" + l_ability.type.ToString( "D2" ) );
		}

		private void _setPiece( int in_icon_type ) {
			main_.gameObject.SetActive( false );
			item_main_.gameObject.SetActive( true );

			item_main_.spriteId = item_main_.GetSpriteIdByName( "battle_battlepeace_" + in_icon_type.ToString( "D2" ) );
		}
	}
}
