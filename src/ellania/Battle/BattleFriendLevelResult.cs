/*
 * Shows a friendship level-up: the level before and after, with the after number tinted
 * diff_color_, and a message chosen by the new level. PlayMessage writes the text and starts
 * Message. Message plays the in-animation, waits for a tap or the Android back key, plays the
 * animation in reverse and only then sets IsEnd to true. Callers poll IsEnd to move on.
 */
using System.Collections;
using UnityEngine;

namespace ellania.Battle
{
	public class BattleFriendLevelResult : MonoBehaviour 
	{
		[SerializeField]
		NumberSpriteManager friend_level_before_ = null;
		[SerializeField]
		NumberSpriteManager friend_level_after_ = null;
		[SerializeField]
		TextMesh message_ = null;
		[SerializeField]
		Color diff_color_;

		[SerializeField]
		private BaseAnimation in_anime_;
		private bool is_end_;
		private bool is_touch_;

		public void setBeforeFriendLevelNumber(int in_num)
		{
			if( friend_level_before_ != null)
			{
				friend_level_before_.SetNumberSprite(in_num);
			}
		}
		public void setAfterFriendLvNumber(int in_num)
		{
			if( friend_level_after_ != null)
			{
				friend_level_after_.SetNumberSprite( in_num);
				friend_level_after_.SetColor( diff_color_);
			}
		}
		
		public void PlayMessage(int in_character_id, int in_level)
		{
			is_end_ = false;

			// Level 5 shows the ability message and level 3 the free-slot message. Any other level
			// looks up the quest opened for the character and names its area and place.
			if( in_level == 5)
			{
				//仲間の能力
				_setOpenFriendshipAbility( in_character_id);
			}
			else if( in_level == 3)
			{
				//フリースロット
				_setOpenFreeSlot( in_character_id);
			}
			else
			{
				//クエスト
				_setOpenFriendshipQuest( in_character_id, in_level);
			}
			is_end_ = false;
			StartCoroutine(Message());
		}

		public bool IsEnd()
		{
			return is_end_;
		}

		public void OnDown()
		{
			BattleScene.instance.PlaySe("select");
			is_touch_ = true;
		}

		IEnumerator Message()
		{
			if( gameObject.activeSelf)
			{
				// When the object is inactive the animation is not started, and the wait loop
				// below treats it as finished at once.
				in_anime_.play();
			}
			
			while (true)
			{
				var is_end = true;
				if(gameObject.activeSelf && !in_anime_.isEnd()) {is_end = false;}
				
				if(is_end) {break;}
				
				yield return null;
			}

			// The back key is hooked only while waiting for the tap. It is unhooked one frame
			// after the tap, so a single press cannot also reach the next step.
			BattleScene.instance.battle_result.android_back_key.back += OnDown;
			while(true)
			{
				if(is_touch_)
				{
					// The flag is cleared so that a later PlayMessage waits for a fresh tap.
					is_touch_ = false;
					break;
				}
				yield return null;
			}
			yield return null;
			BattleScene.instance.battle_result.android_back_key.back -= OnDown;

			if( gameObject.activeSelf)
			{
				in_anime_.reverse();
			}
			
			while (true)
			{
				var is_end = true;
				if(gameObject.activeSelf && !in_anime_.isEnd()) {is_end = false;}
				
				if(is_end) {break;}
				
				yield return null;
			}

			is_end_ = true;
			yield return null;
		}
		
		void _setOpenFreeSlot(int in_character_id)
		{
			string mes="";
			
			mes += "仲間との友情が深まったことにより\n";
			mes += "新たなフリースロットが使えるように\n";
			mes += "なりました！\n";
			message_.text = mes;
		}
		void _setOpenFriendshipAbility(int in_character_id)
		{
			string mes="";
			
			mes += "仲間との友情が深まったことにより\n";
			mes += "仲間のフリースロットにアビリティ\n";
			mes += "カードとしてセットできるように\n";
			mes += "なりました！\n";
			message_.text = mes;
		}
		void _setOpenFriendshipQuest(int in_character_id, int in_level)
		{
			QuestShowInfo in_quest = _getQuestShowInfo( in_character_id, in_level);
			string mes="";

			mes += "仲間との友情が深まったことにより\n";
			mes += "「" + in_quest.area_name + "」の\n";
			mes += "「"+ in_quest.place_name + "」にて\n";
			mes += "新たなクエストが出現しました！";

			message_.text = mes;
		}

		/// <summary>
		/// Copies the response's opened quests into an array. It then returns the show info of the
		/// first one whose id equals the character's quest_id_1 or quest_id_2. If none match, it
		/// logs an error and returns null.
		/// </summary>
		QuestShowInfo _getQuestShowInfo( int in_character_id, int in_level)
		{
			OpenQuestShowInfo[] open_quest_list;
			int i=0;
			open_quest_list = new OpenQuestShowInfo[ BattleScene.instance.battle_result.response_data.open_character_quest_list.Length];
			foreach( OpenQuestShowInfo quest_status in BattleScene.instance.battle_result.response_data.open_character_quest_list)
			{
				open_quest_list[i] = quest_status;
				i++;
			}

			foreach(OpenQuestShowInfo open_quest_show_info in open_quest_list)
			{
				CharacterBase chara_base = GameSystem.master_storage.getCharacter( in_character_id);

				if( chara_base.quest_id_1 == open_quest_show_info.quest_id || chara_base.quest_id_2 == open_quest_show_info.quest_id)
				{
					return open_quest_show_info.quest_show_info;
				}
			}

			Debug.LogError(" --- QuestShowInfo not found !! --- ");
			return null;
		}

	}

}
