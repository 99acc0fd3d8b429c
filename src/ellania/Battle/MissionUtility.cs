/*
 * Decides whether one mission condition was met in a battle. It switches on the mission type and
 * compares the mission's single parameter with either the party's character data or the player's
 * recorded battle statistics, looking up master character records where a case needs them.
 */
using UnityEngine;

namespace ellania.Battle
{	
	public static class MissionUtility
	{
		public static bool Check(Mission mission, BattleCharacterData[] character_data, PlayerData player_data)
		{
			// Any mission type outside 0 to 18 matches no case and reports false.
			bool res = false;
			
			MasterStorage ms = GameSystem.master_storage;
			
			switch(mission.mission_type)
			{
				case 0:
					res = (player_data.turn_ <= mission.mission_param);
					break;
				case 1:
					// Checks over all members start true and turn false at the first mismatch, so
					// an empty party passes them; for example, styles 2, 2, 3 against parameter 2
					// fail at the third member.
					res = true;
					for(int i=0;i<character_data.Length;i++)
					{
						if(character_data[i].style != mission.mission_param){
							res = false;
							break;
						}
					}
					break;
				case 2:
					res = true;
					for(int i=0;i<character_data.Length;i++)
					{
						if(character_data[i].style == mission.mission_param){
							res = false;
							break;
						}
					}
					break;
				case 3:
					res = true;
					for(int i=0;i<character_data.Length;i++)
					{
						// Legion, gender and cost come from the master base character found by
						// base_id, not from the battle data.
						CharacterBase cb  = ms.getCharacter(character_data[i].base_id);
	
						if(cb.legion != mission.mission_param){
							res = false;
							break;
						}
					}
					break;
				case 4:
					res = true;
					for(int i=0;i<character_data.Length;i++)
					{
						CharacterBase cb  = ms.getCharacter(character_data[i].base_id);
	
						if(cb.gender != mission.mission_param){
							res = false;
							break;
						}
					}
					break;
				case 5:
					res = true;
					for(int i=0;i<character_data.Length;i++)
					{
						CharacterBase cb  = ms.getCharacter(character_data[i].base_id);
	
						// A cost equal to the parameter still passes; only a higher cost fails.
						if(cb.cost > mission.mission_param){
							res = false;
							break;
						}
					}
					break;
				case 6:
					// Compares party size, so a parameter of 3 accepts up to three members.
					res = (character_data.Length <= mission.mission_param);
					break;
				case 7:
					res = true;
					for(int i=0;i<character_data.Length;i++)
					{
						if(character_data[i].lv > mission.mission_param){
							res = false;
							break;
						}
					}
					break;
				case 8: // なぎ倒し無し
					// Only a count of zero or less passes, so the action must never have happened.
					res = (player_data.knockdown_count_ <= 0);
					break;
				case 9: // 迎撃無し
					res = (player_data.use_battle_piece_count_ <= 0);
					break;
				case 10: // エクスクラメーション無し
					res = (player_data.use_caltavan_rush_count_ <= 0);
					break;
				case 11:// ダメージ数以上
					res = (player_data.max_damage_ >= mission.mission_param);
					break;
				case 12: // エクスクラメーションチェーン数以上
					res = (player_data.max_caltavan_chain_ >= mission.mission_param);
					break;
				case 13: // 協力攻撃回数以上
					res = (player_data.cooperation_count_ >= mission.mission_param);
					break;
				case 14: // ヒット数以上
					res = (player_data.max_hit_ >= mission.mission_param);
					break;
				case 15:
					res = player_data.battle_piece_finish_;
					break;
				case 16:
					// The finisher class is compared by its integer value.
					res = ((int)player_data.finisher_class_ == mission.mission_param);
					break;
				case 17:
					res = player_data.cooperation_finish_;
					break;
				case 18:
					res = player_data.caltavan_rush_finish_;
					break;
			}
			
			return res;
		}
	}
}
