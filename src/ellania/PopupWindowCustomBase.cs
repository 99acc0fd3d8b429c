/*
 * Popup window whose title, message, frame size and title and button positions come from a
 * PopupWindowParameter object. setWindowParameter stores the parameter and texts and activates the
 * parameter. The setWindow override then runs the base setup and applies them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania
{
	public class PopupWindowCustomBase : PopupWindow
	{
		[SerializeField]
		private tk2dSlicedSprite				window_sprite_		= null;
		
		[SerializeField]
		private Transform						button_group_		= null;
		
		[SerializeField]
		private Transform						window_title_		= null;
		
		private PopupWindowParameter			popup_window_parameter_ = null;
		
		private string 							title_ 				= string.Empty;
	
		private string 							message_ 			= string.Empty;
		
		/// <summary>
		/// Must be called before the window's setWindow runs, because that reads the stored
		/// parameter without a null check.
		/// </summary>
		public void setWindowParameter( PopupWindowParameter in_window_parameter, string in_title, string in_message )
		{
			popup_window_parameter_ = in_window_parameter;
			popup_window_parameter_.gameObject.SetActive( true );
			title_ = in_title;
			message_ = in_message;
		}
		
		public void setButtonEnable( bool in_enabled )
		{
			foreach( tk2dButton val in button_list_ )
			{
				// Toggles only the button colliders, so the buttons stay visible but stop taking
				// input.
				val.collider.enabled = in_enabled;
			}
		}
		
		protected override void setWindow( string in_message, List< KeyValuePair< ButtonType, tk2dButton.ButtonHandlerDelegate > > in_callback )
		{
			base.setWindow( in_message, in_callback );
			_settingWindow();
		}
		
		private void _settingWindow()
		{
			popup_window_parameter_.setTitle( title_ );
			popup_window_parameter_.setMessage( message_ );
			window_sprite_.dimensions				= popup_window_parameter_.popup_window_size;
			window_title_.localPosition				= popup_window_parameter_.popup_window_title_position;
			button_group_.localPosition				= popup_window_parameter_.popup_button_position;
		}
	}
}
