/*
 * Map popup window that picks one of its serialized layout parameters by window type and opens it
 * with a title, message and button handlers. openPopupWindow hides every parameter object first.
 * It then activates the first group whose type matches and hands it to the base setup before
 * calling Open. For the quest clear reward type, it first puts that parameter's layout back to the
 * values seen on the first such opening, then swaps in the alternate layout when the first reward
 * unlocks a feature.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania
{
	namespace Map
	{
		public class MapPopupWindowCustom : PopupWindowCustomBase
		{
			public enum WindowType
			{
				None = 0,
				FreeQuestMissionCheck,
				NextQuestToOtherArea,
				ReleaseNewPlacePoint,
				MainStoryEnding,
				QuestClearReward,
			}
			
			/// <summary>
			/// Only stored here; nothing in this class reads it.
			/// </summary>
			public string fsm_event_name{ get{ return fsm_event_name_; } set{ fsm_event_name_ = value; } }
		
			[System.Serializable]
			private class PopupWindowGroup
			{
				public WindowType 						window_type_ 		= WindowType.None;
				public PopupWindowParameter				window_parameter_ 	= null;
			}
			
			[SerializeField]
			private List< PopupWindowGroup >			popup_list_ 			= new List< PopupWindowGroup >();
			
			private string								fsm_event_name_ 		= string.Empty;
			
			/// <summary>
			/// Built once, on the first quest clear reward opening, and holds that parameter's
			/// original size and positions.
			/// </summary>
			private System.Action						quest_clear_reward_restore_ = null;
			
			public void openPopupWindow( WindowType in_window_type, string in_title, string in_message, List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > > in_list )
			{
				// Every parameter object is hidden first, so if no group matches the type the
				// window shows nothing and Open is not called.
				_closeWindow();
			
				foreach( PopupWindowGroup val in popup_list_ )
				{
					if( val.window_type_ == in_window_type )
					{
						if( val.window_type_ == WindowType.QuestClearReward )
						{
							_checkQuestClearRewardWindowParameter( val.window_parameter_ );
						}
					
						setWindowParameter( val.window_parameter_, in_title, in_message );
						Open( string.Empty, in_list );
						
						break;
					}
				}
			}
			
			private void _closeWindow()
			{
				foreach( PopupWindowGroup val in popup_list_ )
				{
					val.window_parameter_.gameObject.SetActive( false );
				}
			}
			
			private void _checkQuestClearRewardWindowParameter( PopupWindowParameter in_parameter )
			{
				MapPopupWindowParameterSettingConnecter parameter_setting = MapMain.instance.map_popup_window_parameter_setting_connecter;
				QuestClearReward parameter = parameter_setting.quest_clear_reward;
				if( quest_clear_reward_restore_ == null )
				{
					var default_size = in_parameter.popup_window_size;
					var default_title_pos = in_parameter.popup_window_title_position;
					var default_button_pos = in_parameter.popup_button_position;
					var default_message_pos = in_parameter.message_position;
					quest_clear_reward_restore_ = () =>
					{
						in_parameter.popup_window_size = default_size;
						in_parameter.popup_window_title_position = default_title_pos;
						in_parameter.popup_button_position = default_button_pos;
						in_parameter.message_position = default_message_pos;
					};
				}
				quest_clear_reward_restore_();
				// Only the first reward in the list decides the layout; an empty array would throw
				// here.
				if( parameter.quest_clear_reward_ctrl.quest_clear_reward[ 0 ].type == GameDef.PRIZE_TYPE_OPEN )
				{
					// These changes are put back to the default layout before every later opening.
					in_parameter.popup_window_size = parameter.reward_type_open_window_size;
					in_parameter.popup_window_title_position = parameter.reward_type_open_title_pos;
					in_parameter.popup_button_position = parameter.reward_type_open_button_pos;
					in_parameter.message_position = parameter.reward_type_open_message_pos;
				}
			}
		}
	}
}
