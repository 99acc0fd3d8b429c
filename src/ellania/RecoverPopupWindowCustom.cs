/*
 * Popup window with several content layouts chosen by WindowType. openPopupWindow hides every
 * configured layout, then shows the first one whose type matches. It fills that layout's title and
 * message and opens the base window with an empty title and the given buttons. fsm_event_name and
 * select_item_data carry the player's choice between the recovery states and list rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania
{
	/**
	 * スクロールに使用している個別ポップアップ
	 * Singletoneで管理していないのでこのクラスは起動しない
	 * Base側でSingleを記述している
	 */
	public class RecoverPopupWindowCustom : PopupWindowCustomBase
	{
		// ウィンドウの種類
		public enum WindowType
		{
			None,					// 未登録
			RecoverItemSelect,		// AP回復アイテム選択
			RecoverItemUseCheck,	// AP回復アイテム使用確認
		}

		[Serializable]
		private class PopupWindowGroup
		{
			// ウィンドウの種類
			public WindowType		window_type_;
			// ポップアップに表示するもの
			public PopupWindowParameter window_parameter_;
		}
		/// <summary>
		/// Entries are set in the inspector; if a type appears more than once, only the first entry
		/// is used.
		/// </summary>
		[SerializeField]
		private List<PopupWindowGroup> popup_list_ = new List<PopupWindowGroup> ();

		// イベント名
		private string fsm_event_name_ = string.Empty;

		// 選択されたアイテム
		private ItemData select_item_data_;

		public string fsm_event_name{ get{ return fsm_event_name_; } set{ fsm_event_name_ = value; } }
		public ItemData select_item_data{ get{ return select_item_data_; } set{ select_item_data_= value; } }

		/**
		 * ポップアップを開く
		 *
		 * @param in_window_type	ポップアップの種類
		 * @param in_title			タイトル
		 * @param in_message		メッセージ
		 * @param in_list;			ボタン配列
		 */
		public void openPopupWindow( WindowType in_window_type , string in_title , string in_message , List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate> > in_list )
		{
			//	他のウィンドウを閉じる
			_closeWindow();

			//	指定したウインドウを開く
			foreach( var window in popup_list_ )
			{
				// If no entry matches, every layout stays hidden and the base window is not
				// opened.
				if( window.window_type_ == in_window_type ){
					setWindowParameter( window.window_parameter_, in_title , in_message );
					base.Open( string.Empty , in_list );
					break;
				}
			}
		}

		//	ウィンドウを閉じる
		private void _closeWindow()
		{
			foreach( var window_type in popup_list_ )
			{
				window_type.window_parameter_.gameObject.SetActive( false );
			}
		}

	}
}
