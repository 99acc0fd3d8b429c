/*
 * Scene component that exposes two popup parameter objects assigned in the inspector, so other
 * code such as the map popup window can reach the quest clear reward layout.
 */
using UnityEngine;

namespace ellania
{
	namespace Map
	{
		public class MapPopupWindowParameterSettingConnecter : MonoBehaviour
		{
			public FreeQuestMissonCheck 		free_quest_mission_check{ get{ return free_quest_mission_check_; } }
			
			public QuestClearReward 			quest_clear_reward{ get{ return quest_clear_reward_; } }
			
			[SerializeField]
			private FreeQuestMissonCheck		free_quest_mission_check_ 	= null;
			
			[SerializeField]
			private QuestClearReward			quest_clear_reward_ 		= null;
		}
	}
}
