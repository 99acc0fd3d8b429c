/*
 * Two-button on/off toggle for an option. Pressing one side records the state in swith_flag, shows
 * that side's normal sprite and the other side's black sprite, and enables only the opposite
 * side's collider, so the selected button can't be pressed again. setButtonMode applies a state
 * silently, while the parameterless push methods play the "select" sound first.
 */
using UnityEngine;

namespace ellania.Option
{
	/**
	 *	ボタン制御
	 */
	public class SwitchSetting : MonoBehaviour
	{
		//	true on , false off
		[SerializeField]
		private tk2dSprite on_button_;
		[SerializeField]
		private tk2dSprite off_button_;

		[SerializeField]
		private BoxCollider2D on_collider;
		[SerializeField]
		private BoxCollider2D off_collider;

		/// <summary>
		/// Starts false, but no sprites or colliders are set until setButtonMode or a push method
		/// runs.
		/// </summary>
		private bool swith_flag_ = false;

		public bool swith_flag{ get{ return swith_flag_; } }	

		//	別のフライブで動いているので処理はそちらで行う為、
		//	オプションセッターから呼び出し
		public void setButtonMode( bool in_button_flg )
		{
			if( in_button_flg )
			{
				_pushOnButton( false );
			}
			else
			{
				_pushOffButton( false );
			}
		}

		/// <summary>
		/// Sets both colliders to the same state, so enabling also re-enables the collider of the
		/// button that is already selected.
		/// </summary>
		public void setButtonEnable( bool in_enable )
		{
			on_collider.enabled = in_enable;
			off_collider.enabled = in_enable;
		}

		/**
		 * on画面への切り替え
		 */
		private void _pushOnButton()
		{
			_pushOnButton( true );
		}

		/**
		 * on画面への切り替え
		 */
		private void _pushOnButton( bool in_sound_flg )
		{
			if( in_sound_flg )
			{
				Singleton<OptionMain>.instance.playSe("select");
			}

			swith_flag_ = true;

			on_button_.spriteId = on_button_.GetSpriteIdByName("menu_options_button_on");
			off_button_.spriteId = off_button_.GetSpriteIdByName("menu_options_button_off_black");

			on_collider.enabled = false;
			off_collider.enabled = true;
		}
		/**
		 * off画面への切り替え
		 */
		private void _pushOffButton()
		{
			_pushOffButton( true );
		}

		/**
		 * off画面への切り替え
		 */
		private void _pushOffButton( bool in_sound_flg )
		{
			if( in_sound_flg )
			{
				Singleton<OptionMain>.instance.playSe("select");
			}

			swith_flag_ = false;

			on_button_.spriteId = on_button_.GetSpriteIdByName("menu_options_button_on_black");
			off_button_.spriteId = off_button_.GetSpriteIdByName("menu_options_button_off");

			on_collider.enabled = true;
			off_collider.enabled = false;
		}

	}
}
