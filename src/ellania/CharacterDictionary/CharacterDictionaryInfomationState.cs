/*
 * Opens the character information scene for the icon last touched in the dictionary. It looks up
 * the master character by the base id stored in CharacterDictionaryMain and builds a display card
 * at that character's maximum stats. Friendship, quest list and ability count come from the
 * matching album entry. The current list scroll value rides along as prev_param; createItem reads
 * a CharacterDictionaryParameter scene parameter into start_scroll_value.
 */
using UnityEngine;

using ellania.CharacterInfo;

using HutongGames.PlayMaker;

namespace ellania.CharacterDictionary
{
	[ActionCategory("Menu")]
	public class CharacterDictionaryInfomationState : FsmStateAction
	{
		private CharacterDictionaryMain dictionary_main_;

		public override void OnEnter()
		{
			// The launcher panel is hidden before the scene change starts.
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			this.dictionary_main_ = Singleton<CharacterDictionaryMain>.instance;
			int character_base_id = this.dictionary_main_.character_base_id;
			CharacterBase character = GameSystem.master_storage.getCharacter(character_base_id);
			CharacterInfoData characterInfoData = this._createCharacterInfoData(character);
			CharacterDictionaryParameter characterDictionaryParameter = new CharacterDictionaryParameter();
			characterDictionaryParameter.scroll_value_ = this.dictionary_main_.character_list.scroll_area.Value;
			characterInfoData.prev_param = characterDictionaryParameter;
			GameSystem.scene_manager.setScene("CharacterInfomation", characterInfoData);
			base.Finish();
		}
		private CharacterInfoData _createCharacterInfoData(CharacterBase character_base)
		{
			CardData cardData = new CardData();
			cardData.base_id = character_base.base_id;
			cardData.level = character_base.max_level;
			cardData.hp = character_base.max_hp;
			cardData.skill_lv = character_base.max_skill_lv;
			cardData.atk = character_base.max_atk;
			cardData.def = character_base.max_def;
			cardData.rec = character_base.max_rec;
			cardData.guts = character_base.max_guts;
			// Every album entry is scanned without a break, so if two share the base id the later
			// one wins. If none match, the card keeps CardData's default friendship, quest list
			// and ability values.
			foreach (CharacterAlbumData current in this.dictionary_main_.character_album_data)
			{
				if (current.base_id == character_base.base_id)
				{
					cardData.friendship_level = current.friendship_level;
					cardData.chara_quest_list = current.chara_quest_list;
					cardData.open_ability_num = current.ability_count;
				}
			}
			return new CharacterInfoData
			{
				temp_card_data = cardData,
				mode = CharacterInfoData.Mode.DictionaryView
			};
		}
	}
}
