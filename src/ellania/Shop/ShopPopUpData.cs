/*
 * Inspector tables of popup texts looked up by key: confirmation messages by list type, completion
 * messages, and error messages. Each getter scans its list in order and returns the text of the
 * first matching entry, or null when nothing matches. As a result, any later duplicates of a key
 * are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ellania;

namespace ellania.Shop
{
	public class ShopPopUpData : MonoBehaviour
	{
		[System.Serializable]
		public class PopupData
		{
			public string message = string.Empty;
			public ShopList state;
		}
		
		[SerializeField]
		private List<PopupData> popup_comment_list_;
		
		[System.Serializable]
		public class PopUpEndData
		{
			public string message = string.Empty;
			public MessageList popup_state;
		}
		
		[SerializeField]
		private List<PopUpEndData> popup_end_list_;
		
		[System.Serializable]
		public class PopUpErrorData
		{
			public string error_message = string.Empty;
			public ErrorMessageList error_state;
		}

		[SerializeField]
		private List<PopUpErrorData> popup_error_list_;

		public string getPopupMessage( ShopList in_popup )
		{
			foreach( var _item in popup_comment_list_ )
			{
				if( _item.state == in_popup )
				{
					return _item.message;
				}
			}
			
			return null;
		}

		public string getPopUpEndMessage( MessageList in_popup )
		{
			foreach( var _item in popup_end_list_ )
			{
				if( _item.popup_state == in_popup )
				{
					return _item.message;
				}
			}
			
			// The null is passed to callers unchanged; ShopItemFinalState concatenates this
			// message, and string concatenation treats null as empty.
			return null;
		}

		public string getPopUpErrorMessage( ErrorMessageList in_error_popup )
		{
			foreach( var _item in popup_error_list_ )
			{
				if( _item.error_state == in_error_popup )
				{
					return _item.error_message;
				}
			}
			
			return null;
		}
		
	}
}
