/*
 * Shows one login-bonus popup per LoginStamp stored on HomeMain, in order. While the custom popup
 * window is hidden, it clears old prize items, fills the window parameter for the next stamp and
 * starts its banner load. It opens the window once the load reports success, then advances to the
 * next stamp. A stamp with a tomorrow bonus uses the two-list window; other stamps use the
 * today-only window. The state finishes when the list is empty or every stamp has been shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeLoginBonusPopupState : FsmStateAction
	{
		private const int  list_item_num_max_ =	3;
		/// <summary>
		/// Size the banner object is set to before each banner load.
		/// </summary>
		private readonly		Vector2	banner_size_ = new Vector2( 480.0f, 130.0f );

		/// <summary>
		/// Set by the two setting methods and read by _openWindow to pick the window.
		/// </summary>
		private HomePopupWindowCustom.WindowType window_type_;

		private ellania.Portal.HomeMain home_main_;
		private List< LoginStamp > login_stamp_list_;
		private LoginBonusWindowParameter login_bonus_window_parameter_;

		/// <summary>
		/// Index of the next stamp to show.
		/// </summary>
		private int login_bonus_count_;
		/// <summary>
		/// True once setup for the current stamp has run; cleared after opening, or on load failure
		/// so setup runs again.
		/// </summary>
		private bool is_window_setting_end_;
		/// <summary>
		/// Cleared at the start of each setup and set by _loadSuccess.
		/// </summary>
		private bool is_load_end_;


		public HomeLoginBonusPopupState() {}

		public override void OnEnter()
		{
			home_main_ = Portal.HomeMain.instance;
			login_stamp_list_ = home_main_.login_bonus_stamp_list;

			// With no stamps the state ends at once.
			if( login_stamp_list_.Count == 0 )
			{
				Finish();
				return;
			}

			login_bonus_count_ = 0;
		}

		public override void OnUpdate()
		{
			// Nothing happens while a popup is still showing, so each window waits for the
			// previous one to close.
			if( home_main_.home_popup_window_custom.gameObject.activeSelf == false )
			{
				if( login_bonus_count_ < login_stamp_list_.Count )
				{
					if( is_window_setting_end_ == false )
					{
						_deleteItem();
						_openSetting();

						is_window_setting_end_ = true;
					}

					// Checked in the same frame as setup, so a banner load that calls back at once
					// opens the window immediately. With two stamps, count goes 0 to 1 to 2, and
					// the next hidden-window frame finishes.
					if( is_load_end_ == true )
					{
						_openWindow();

						++login_bonus_count_;
						is_window_setting_end_ = false;
					}
				}
				else
				{
					Finish();
				}
			}
		}

		private void _openSetting()
		{
			LoginStamp login_stamp = login_stamp_list_[ login_bonus_count_ ];

			is_load_end_ = false;
			if( login_stamp.tommorow_bonus != null )
			{
				_setLoginBonusAndNextBonus( login_stamp, login_stamp.banner_image );
			}
			else
			{
				_setLoginBonusOnlySetting( login_stamp, login_stamp.banner_image );
			}
		}

		private void _openWindow()
		{
			// Applies the loaded banner texture before the window opens.
			login_bonus_window_parameter_.banner_object.loadTexture();

			// Title and message are passed empty; the window's content is the parameter filled in
			// during setup, and no button callbacks are given.
			string obj_name = string.Empty ;
			string btn_name = string.Empty ;
			var button_callback_list = new List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > >();

			home_main_.home_popup_window_custom.openPopupWindow(
				window_type_,
				obj_name,
				btn_name,
				button_callback_list
			);
		}

		private void _setLoginBonusAndNextBonus( LoginStamp in_login_stamp, string in_banner_name )
		{
			var login_bonus_list		= new List< PrizeData >();
			var next_login_bonus_list	= new List< PrizeData >();

			LoginStamp	stamp = in_login_stamp;

			foreach( PrizeData data in stamp.today_bonus )
			{
				login_bonus_list.Add( data );
			}
			// Today's prizes go into the first list and tomorrow's into the second; every created
			// item is reset to unit scale.
			home_main_.login_bonus_list.createItemList( login_bonus_list );

			foreach(KeyValuePair< PrizeData, Transform > pair in home_main_.login_bonus_list.item_object_list )
			{
				pair.Value.localScale = Vector3.one;
			}

			foreach( PrizeData data in stamp.tommorow_bonus )
			{
				next_login_bonus_list.Add( data );
			}
			home_main_.next_login_bonus_list.createItemList( next_login_bonus_list );
			
			foreach(KeyValuePair< PrizeData, Transform > pair in home_main_.next_login_bonus_list.item_object_list )
			{
				pair.Value.localScale = Vector3.one;
			}

			// The connecter's parameter is fetched, filled and written back below.
			login_bonus_window_parameter_ = home_main_.home_popup_window_param_setting_connecter.login_bonus_window_parameter;
			login_bonus_window_parameter_.login_bonus_banner.spriteId = login_bonus_window_parameter_.login_bonus_banner.GetSpriteIdByName(
					_getWindowSpriteName( stamp.type )
			);
			// The day number is shown as plain text, for example 3 becomes "3".
			login_bonus_window_parameter_.login_bonus_count.text		= "" + stamp.day_num;
			login_bonus_window_parameter_.login_bonus_cause_text.text	= stamp.term;

			login_bonus_window_parameter_.banner_object.resize = banner_size_;
			string	banner_name = stamp.banner_image;
			// A null or empty banner name falls back to a fixed banner.
			if( string.IsNullOrEmpty( banner_name ) )
			{
			banner_name = "banner_raid_yukino";
			}
			login_bonus_window_parameter_.banner_object.load(
				banner_name,
				_loadSuccess,
				_loadFaild
			);

			home_main_.home_popup_window_param_setting_connecter.login_bonus_window_parameter = login_bonus_window_parameter_;
			window_type_ = HomePopupWindowCustom.WindowType.LoginBonusAndNextBonus;
		}

		private void _setLoginBonusOnlySetting( LoginStamp in_login_stamp, string in_banner_name )
		{
			var login_bonus_list		= new List< PrizeData >();
			
			LoginStamp	stamp = in_login_stamp;
			
			foreach( PrizeData data in stamp.today_bonus )
			{
				login_bonus_list.Add( data );
			}
			// Same as the two-list setup, but with the today-only list and parameter and no
			// tomorrow prizes.
			home_main_.login_bonus_only_list.createItemList( login_bonus_list );
			
			foreach(KeyValuePair< PrizeData, Transform > pair in home_main_.login_bonus_only_list.item_object_list )
			{
				pair.Value.localScale = Vector3.one;
			}
			
			login_bonus_window_parameter_ = home_main_.home_popup_window_param_setting_connecter.login_bonus_only_window_parameter;
			login_bonus_window_parameter_.login_bonus_banner.spriteId = login_bonus_window_parameter_.login_bonus_banner.GetSpriteIdByName(
				_getWindowSpriteName( stamp.type )
			);
			login_bonus_window_parameter_.login_bonus_count.text		= "" + stamp.day_num;
			login_bonus_window_parameter_.login_bonus_cause_text.text	= stamp.term;
			
			login_bonus_window_parameter_.banner_object.resize = banner_size_;
			string	banner_name = stamp.banner_image;
			if( string.IsNullOrEmpty( banner_name ) )
			{
			banner_name = "banner_raid_yukino";
			}
			login_bonus_window_parameter_.banner_object.load(
				banner_name,
				_loadSuccess,
				_loadFaild
			);
			
			home_main_.home_popup_window_param_setting_connecter.login_bonus_only_window_parameter = login_bonus_window_parameter_;
			window_type_ = HomePopupWindowCustom.WindowType.LoginBonusOnly;
		}


		/// <summary>
		/// Clears all three prize lists, whichever window the previous stamp used, so no old items
		/// remain.
		/// </summary>
		private void _deleteItem()
		{
			if( home_main_.login_bonus_list.item_object_list.Count != 0 )
			{
				home_main_.login_bonus_list.deleteItemList();
			}
			if( home_main_.next_login_bonus_list.item_object_list.Count != 0 )
			{
				home_main_.next_login_bonus_list.deleteItemList();
			}
			if( home_main_.login_bonus_only_list.item_object_list.Count != 0 )
			{
				home_main_.login_bonus_only_list.deleteItemList();
			}
		}


		private void _loadSuccess()
		{
			is_load_end_ = true;
		}

		private void _loadFaild()
		{
			// Forces setup to run again on the next hidden-window frame, which retries the load
			// for the same stamp.
			is_window_setting_end_ =	false;
		}

		/// <summary>
		/// The startup and comeback types pick their own banner sprites; every other value falls
		/// back to the same-day banner.
		/// </summary>
		private string _getWindowSpriteName( int in_window_type_id )
		{
			if( in_window_type_id == GameDef.LOGIN_STAMP_TYPE_STARTUP )
			{
				return		"loginbonus_start_banner";
			}
			else if( in_window_type_id == GameDef.LOGIN_STAMP_TYPE_COMEBACK )
			{
				return		"loginbonus_comeback_banner";
			}
			else	// その日のボーナス
			{
				return		"loginbonus_thisday_banner";
			}
		}
	}
}
