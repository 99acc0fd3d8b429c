/*
 * Ability icon whose sprite is chosen by type, with overlays toggled for the selected and
 * not-equipped states.
 */
using UnityEngine;

namespace ellania
{
	public class ListAbilityIcon : BaseIcon
	{
		[SerializeField] private GameObject select_ = null ;
		[SerializeField] private GameObject not_equip_ = null ;
	
		public void setType( int in_type ) {
			_setType( in_type );
		}

		public void setSelect( bool bSelect ) {
			select_.SetActive( bSelect );
		}

		public void setNotEquip( bool bNotEquip ) {
			not_equip_.SetActive( bNotEquip );
		}

		private void Awake() {
			main_ = main_object_.GetComponent<tk2dSprite>() ;
		}

		private void _setType( int in_type ) {
			main_.gameObject.SetActive( true );
			// The type is appended without padding; for example, 3 gives menu_ability_icon3.
			main_.spriteId = main_.GetSpriteIdByName( "menu_ability_icon" + in_type );
		}
	}
}
