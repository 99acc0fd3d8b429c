/*
 * Popup window holding one serialized parameter object per window type. Opening first deactivates
 * every parameter object, then fills the first group matching the requested type with the title
 * and message and opens the window. A type with no matching group opens nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Home {
	public class HomePopupWindowCustom : PopupWindowCustomBase
	{
		public enum WindowType
		{
			None,
			LoginBonusOnly,
			LoginBonusAndNextBonus,
			ReturnToTitle,
			HelperResult,
		}

		/// <summary>
		/// Serializable so the type-to-parameter pairs can be set in the Unity inspector.
		/// </summary>
		[System.Serializable]
		private class PopupWindowGroup
		{
			public WindowType				window_type_;
			public PopupWindowParameter		window_parameter_;
		}
		
		[SerializeField]
		private List< PopupWindowGroup >	popup_list_ = new List< PopupWindowGroup >();


		private string  fsm_event_name_ = string.Empty;

		public string  fsm_event_name
		{
			set { fsm_event_name_ = value; }
			get { return fsm_event_name_; }
		}

		public void openPopupWindow( WindowType in_window_type,
									 string in_title, string in_message,
									 List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > > in_list
		                             )
		{
			_closeWindow();

			foreach( var group in popup_list_ )
			{
				if( group.window_type_ == in_window_type )
				{
					setWindowParameter( group.window_parameter_, in_title, in_message );
					Open( string.Empty, in_list );

					break;
				}
			}
		}

		private void _closeWindow()
		{
			foreach( var group in popup_list_ )
			{
				group.window_parameter_.gameObject.SetActive( false );
			}
		}
	}
}
