using UnityEngine;
using System;
using System.Collections.Generic;
using HutongGames;
using HutongGames.PlayMaker;
using MiniJSON;
using ellania;
#if UNITY_EDITOR
using UnityEditor;
#endif
using ellania.Tutorial;
using ellania.State;

namespace ellania.Title
{
	public class TitlePopupWindowCustom : PopupWindowCustomBase
	{
		public enum WindowType{
			None,
			Accept,
			AcceptReject,
			Handover,
			HandoverAnnounce,
		}

		[System.Serializable]
		private class PopupWindowGroup{
			public WindowType window_type_;
			public PopupWindowParameter window_parameter_;
		}
		[SerializeField]
		private List<PopupWindowGroup> popup_list_ = new List<PopupWindowGroup>();

		public void openPopupWindow( WindowType in_window_type ,  string in_title , string in_message,List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> in_list ){

			_closeWindow();

			if(  WindowType.None == in_window_type ){
				Debug.LogError(" in_window_type select None. ");
				return;
			}


			foreach( var i in popup_list_ ){
				if( i.window_type_ == in_window_type ){
					setWindowParameter( i.window_parameter_ , in_title , in_message );
					Open( string.Empty , in_list );
					break;
				}
			}
		}

		private void _closeWindow(){
			
			foreach( var i in popup_list_ ){
				i.window_parameter_.gameObject.SetActive( false );
			}
			
		}
	}
}
