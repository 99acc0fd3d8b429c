/*
 * One party tab. setButtonEnable swaps the sprite, plays or reverses the slide animation and
 * records whether the tab may be pressed; PartyButtonGroup disables the tab of the current party.
 * A press stores this tab's number on the owning group and turns off the sortie button's collider.
 */
using System;
using UnityEngine;

namespace ellania.Setting
{
	////////////////////
	// パーティボタンクラス.
	////////////////////
	[Serializable]
	public class PartyButton : MonoBehaviour 
	{
		////////////////////
		// public
		////////////////////
		// ボタンを有効・無効にします.
		public void setButtonEnable( bool in_enable )
		{
			// An enabled tab, one that is not the current party, shows the "off" sprite and
			// reverses the slide.
			if( in_enable ) {
				button_.spriteId = button_.GetSpriteIdByName( sprite_off_name_ );
				gameObject.GetComponent<TranslationAnimation>().reverse();
			}else {
				button_.spriteId = button_.GetSpriteIdByName( sprite_on_name_ );
				gameObject.GetComponent<TranslationAnimation>().play();
			}
			collider_.enabled = in_enable;
			is_enable_ = in_enable;
		}
		// ボタンを有効・無効にします.
		public void setColliderEnable( bool in_enable )
		{
			// Turning the collider off always works, but turning it on only works while the tab is
			// enabled. A group-wide re-enable therefore leaves the current party's tab
			// unpressable.
			if( is_enable_ || !in_enable ) {
				collider_.enabled = in_enable;
			}
		}


		////////////////////
		// private
		////////////////////
		[SerializeField] private int button_number_;
		[SerializeField] private PartyButtonGroup owner_;
		[SerializeField] private tk2dSprite button_;
		[SerializeField] string sprite_off_name_ = "BTN_Party_tabA_off";
		[SerializeField] string sprite_on_name_ = "BTN_Party_tabA";

		private BoxCollider2D collider_;
		private bool is_enable_ = true;

		private void Awake()
		{
			collider_ = gameObject.GetComponent<BoxCollider2D>();
		}
		private void _push()
		{
			if( owner_ != null ) {
				// 出撃ボタンを無効にします.
				if( owner_.sortie_button_collider != null) {
					owner_.sortie_button_collider.enabled = false;
				}
				owner_.push_party_button = button_number_;
			}else {
				Debug.LogWarning("owner not found...");
			}
		}
	}
}
