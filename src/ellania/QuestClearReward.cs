/*
 * Popup parameter for the quest clear reward window. It holds the reward controller and an
 * alternate window size, plus title, button and message positions, all assigned in the inspector.
 * The map popup window swaps these values in when the first reward unlocks a feature.
 */
using UnityEngine;
using ellania.Map;

namespace ellania
{
	namespace Map
	{
		public class QuestClearReward : PopupWindowParameter
		{
			public QuestClearRewardCtrl 		quest_clear_reward_ctrl{ get{ return quest_clear_reward_ctrl_; } }
			
			public Vector2						reward_type_open_window_size{ get{ return reward_type_open_window_size_; } }
			
			public Vector3						reward_type_open_title_pos{ get{ return reward_type_open_title_pos_; } }
			
			public Vector3						reward_type_open_button_pos{ get{ return reward_type_open_button_pos_; } }
			
			public Vector3						reward_type_open_message_pos{ get{ return reward_type_open_message_pos_; } }
		
			[SerializeField]
			private QuestClearRewardCtrl		quest_clear_reward_ctrl_ = null;
			
			[SerializeField]
			private Vector2						reward_type_open_window_size_ = Vector2.zero;
			
			[SerializeField]
			private Vector3						reward_type_open_title_pos_ = Vector3.zero;
			
			[SerializeField]
			private Vector3						reward_type_open_button_pos_ = Vector3.zero;
			
			[SerializeField]
			private Vector3						reward_type_open_message_pos_ = Vector3.zero;
		}
	}
}
