/*
 * Maps each PopupState to a message configured in the inspector. getPopupMessage searches the list
 * in order, returns the first match, and logs an error and returns null when a state has no entry.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Friend
{
	public class FriendPopup : MonoBehaviour 
	{
		public enum PopupState
		{
			None = 0,
			NoOne,
			FollowUnregister,
			MaxFollowUser,
			UserFollow,
			EndSucsess,
			EndRegist,
			
		}
		
		public enum ButtonType
		{
			OkButton = 0,
			DobleButton,
		}
		
		[System.Serializable]
		public class PopupData
		{
			public PopupState state;
			public string message = string.Empty;
		}
		
		[SerializeField]		private List< PopupData> popup_comment_list_;
		
		public string getPopupMessage( PopupState in_popup )
		{
			foreach( PopupData list in popup_comment_list_ )
			{
				if( list.state == in_popup )
				{
					return list.message;
				}
			}
			Debug.LogError("PopupState is Null" + in_popup );
			// Callers get null for an unconfigured state and assign it to text as is.
			return null;
		}
	}

}
