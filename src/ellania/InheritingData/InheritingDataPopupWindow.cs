/*
 * A popup window that opens with a scale animation and dims the screen through the shared fade,
 * and disables the main scene's back button while open. Closing runs over several frames: a close
 * request sets is_close_, and Update steps _closeWindowCtrl through CloseStart, Closing and
 * CloseEnd. Only when the reversed animation ends is the pressed button reported to owner by
 * SendMessage. While open, the Android back key is routed to OK or No according to button_type_.
 */
using UnityEngine;

namespace ellania.InheritingData
{
	public class InheritingDataPopupWindow : MonoBehaviour
	{
		/// <summary>
		/// The steps of the close sequence; Update handles one step per frame.
		/// </summary>
		enum WindowCloseState { CloseStart, Closing, CloseEnd }

		/// <summary>
		/// The duration, in the fade's own time units, given to each dimming and undimming fade.
		/// </summary>
		private const float fade_alpha_to_time_ = 0.5f;
		[SerializeField] ScaleAnimation scale_animation_ = null;
		[SerializeField] tk2dSlicedSprite window_ = null;
		[SerializeField] TextMesh title_ = null;
		[SerializeField] TextMesh message_ = null;
		[SerializeField] GameObject ok_button_hierarchy_ = null;
		[SerializeField] GameObject double_button_hierarchy_ = null;
		/// <summary>
		/// Chooses which handler the back key maps to. It starts as DoubleButton, so back means No
		/// unless _changeTouchType sets another type.
		/// </summary>
		ButtonType button_type_ = ButtonType.DoubleButton;
		string password_limit_time_text_ = string.Empty;
		WindowCloseState window_close_state_ = WindowCloseState.CloseStart;
		bool is_window_open_ = false;
		/// <summary>
		/// Set by _closeWindow and cleared at CloseEnd. Update drives the close sequence only while
		/// it is true.
		/// </summary>
		bool is_close_ = false;
		/// <summary>
		/// The owner method to call at CloseEnd: _pushOk, _pushYes or _pushNo.
		/// </summary>
		string event_name_ = string.Empty;
		/// <summary>
		/// Lets _pushOk tell a back press from a tap and play the cancel sound instead of select.
		/// </summary>
		bool is_push_back_key_ = false;
		public string password_limit_time_text { set { password_limit_time_text_ = value; } }

		public GameObject owner { get; set; }

		/// <summary>
		/// The back key is hooked using the current button_type_ before the window opens.
		/// </summary>
		public void setPopupData( InheritingDataMain.PopupData in_popupdata )
		{
			_setTitle( in_popupdata.title );
			_setAndroidBackKey();
			_openWindow();
		}

		/// <summary>
		/// ボタンとメッセージの構成要素をリセット
		/// </summary>
		public void Reset()
		{
			// Hides both button groups and empties the message. The title is left unchanged.
			ok_button_hierarchy_.SetActive( false );
			double_button_hierarchy_.SetActive( false );
			message_.text = string.Empty;
		}

		/// <summary>
		/// ウィンドウの強制終了
		/// </summary>
		public void forcedClose()
		{
			_closeWindow();
		}

		/// <summary>
		/// Stays true until CloseEnd, so the window still reads as open during the close animation.
		/// setScene uses this to force a close.
		/// </summary>
		public bool isOpen() { return is_window_open_; }

		public void setMessage( string in_message, PopupState in_popup_state_type )
		{
			message_.text = in_message;
			if( in_popup_state_type == PopupState.Complete )
			{
				// Only for Complete, the stored expiry is appended in orange on a new line.
				message_.text += "\n<color=#ff6600ff>" + password_limit_time_text_ + "</color>まで有効です\n";
			}
		}

		void Update()
		{
			if( is_close_ )
			{
				_closeWindowCtrl();
			}
		}

		/// <summary>
		/// Ok ボタン
		/// </summary>
		private void _pushOk()
		{
			// Taps are ignored until the scale animation has ended, so a button cannot act
			// mid-animation.
			if( scale_animation_.isEnd() == false ) { return; }
			// _setAndroidBackKey subscribes _pushAndroidBackKey before _pushOk, so on a back press
			// the flag is already true when this runs.
			if( is_push_back_key_ )
			{
				Singleton<InheritingDataMain>.instance.playSe( "cancel" );
			}
			else 
			{
				Singleton<InheritingDataMain>.instance.playSe( "select" );
			}
			event_name_ = "_pushOk";
			_closeWindow();
		}

		/// <summary>
		/// 確認用 YES 選択
		/// </summary>
		private void _pushYes()
		{
			if( scale_animation_.isEnd() == false ) { return; }
			Singleton<InheritingDataMain>.instance.playSe( "dicide" );
			event_name_ = "_pushYes";
			_closeWindow();
		}

		/// <summary>
		/// 確認用 NO 選択
		/// </summary>
		private void _pushNo()
		{
			if( scale_animation_.isEnd() == false ) { return; }
			Singleton<InheritingDataMain>.instance.playSe( "cancel" );
			event_name_ = "_pushNo";
			_closeWindow();
		}

		private void _sendMessage( string in_method_name )
		{
			// With no owner set, the result is dropped.
			if( owner != null )
			{
				owner.SendMessage( in_method_name );
			}
		}

		private void _openWindow()
		{
			is_window_open_ = true;
			scale_animation_.play();
			Singleton<InheritingDataMain>.instance.backButtonEnable( false );
			// Dims the scene behind the popup to 0.6 alpha.
			_fadeAlpha( 0.6f );
		}

		private void _closeWindow()
		{
			// Back-key handlers are removed as closing starts, so a back press during the close
			// animation no longer reaches this window.
			_deleteAndroidBackKey();
			Singleton<InheritingDataMain>.instance.backButtonEnable( true );
			is_close_ = true;
		}

		private void _closeWindowCtrl()
		{
			switch( window_close_state_ )
			{
				case WindowCloseState.CloseStart:
					_fadeAlpha( 0.0f );
					scale_animation_.reverse();
					window_close_state_ = WindowCloseState.Closing;
					break;
				case WindowCloseState.Closing:
					// Stays in Closing each frame until the reversed scale animation reports its
					// end.
					if( scale_animation_.isEnd() ){ window_close_state_ = WindowCloseState.CloseEnd; }
					break;
				case WindowCloseState.CloseEnd:
					// The owner is told only after the animation. The state then resets to
					// CloseStart so the next close starts over.
					_sendMessage( event_name_ );
					is_window_open_ = false;
					is_close_ = false;
					window_close_state_ = WindowCloseState.CloseStart;
					break;
			}
		}

		private void _fadeAlpha( float in_alpha_val )
		{
			Singleton<InheritingDataMain>.instance.fade.FadeAlphaTo( in_alpha_val, fade_alpha_to_time_ );
		}

		/// <summary>
		/// Yes/No or OK ボタンのいずれかを表示
		/// </summary>
		/// <param name="in_touch_type">表示ボタンの選択</param>
		private void _changeTouchType( ButtonType in_touch_type )
		{
			// OkButton and SingleButton share the single OK layout. Any type other than these and
			// DoubleButton only logs and shows no buttons.
			if( in_touch_type == ButtonType.OkButton || in_touch_type == ButtonType.SingleButton )
			{
				// OK button
				ok_button_hierarchy_.SetActive( true );
				double_button_hierarchy_.SetActive( false );
			}
			else if( in_touch_type == ButtonType.DoubleButton )
			{
				// Yes/No button
				ok_button_hierarchy_.SetActive( false );
				double_button_hierarchy_.SetActive( true );
			}
			else
			{
				Debug.LogError( "Please set popup button" );
			}
			button_type_ = in_touch_type;
		}

		private void _setTitle( string in_title )
		{
			bool has_title = ( string.IsNullOrEmpty( in_title ) == true ) ? false : true;
			// A null or empty title hides the title object.
			title_.gameObject.SetActive( has_title );
			title_.text = in_title;
		}

		/// <summary>
		/// ウィンドウ高さ変更
		/// </summary>
		/// <param name="in_height"></param>
		private void _setWindowHeight( float in_height )
		{
			Vector2 dimentions_vec = window_.dimensions;
			dimentions_vec.y = in_height;
			window_.dimensions = dimentions_vec;
		}

		/// <summary>
		/// タイトル位置調整
		/// </summary>
		/// <param name="in_title_pos"></param>
		private void _setWindowTitlePos( Vector3 in_title_pos )
		{
			Vector3 pos = title_.transform.localPosition;
			pos = in_title_pos;
			title_.transform.localPosition = pos;
		}

		/// <summary>
		/// メッセージ位置調整
		/// </summary>
		/// <param name="in_message_pos"></param>
		private void _setWindowMessagePos( Vector3 in_message_pos )
		{
			Vector3 pos = message_.transform.localPosition;
			pos = in_message_pos;
			message_.transform.localPosition = pos;
		}

		/// <summary>
		/// ボタンの位置調整
		/// </summary>
		private void _setButtonPos( ButtonType in_touch_type, Vector3 in_btn_pos )
		{
			Vector3 pos = Vector3.zero;
			// Only SingleButton moves the OK group; every other type, OkButton included, moves the
			// double group.
			if( in_touch_type == ButtonType.SingleButton )
			{
				pos = ok_button_hierarchy_.transform.localPosition;
				pos = in_btn_pos;
				ok_button_hierarchy_.transform.localPosition = pos;
			}
			else
			{
				pos = double_button_hierarchy_.transform.localPosition;
				pos = in_btn_pos;
				double_button_hierarchy_.transform.localPosition = pos;
			}
		}

		private void _setAndroidBackKey()
		{
			is_push_back_key_ = false;
			Singleton<InheritingDataMain>.instance.android_back_key.back += _pushAndroidBackKey;
			// Uses the same type test as _deleteAndroidBackKey, so the handlers removed match
			// those added as long as button_type_ is unchanged while the window is open.
			if( button_type_ == ButtonType.OkButton || button_type_ == ButtonType.SingleButton )
			{
				Singleton<InheritingDataMain>.instance.android_back_key.back += _pushOk;
			}
			else if( button_type_ == ButtonType.DoubleButton )
			{
				Singleton<InheritingDataMain>.instance.android_back_key.back += _pushNo;
			}
			else
			{
				Debug.LogError( " Out of ButtonType range " );
			}
		}

		private void _deleteAndroidBackKey()
		{
			Singleton<InheritingDataMain>.instance.android_back_key.back -= _pushAndroidBackKey;
			if( button_type_ == ButtonType.OkButton || button_type_ == ButtonType.SingleButton )
			{
				Singleton<InheritingDataMain>.instance.android_back_key.back -= _pushOk;
			}
			else if( button_type_ == ButtonType.DoubleButton )
			{
				Singleton<InheritingDataMain>.instance.android_back_key.back -= _pushNo;
			}
			else
			{
				Debug.LogError( " Out of ButtonType range " );
			}
		}

		private void _pushAndroidBackKey()
		{
			is_push_back_key_ = true;
		}


	}
}
