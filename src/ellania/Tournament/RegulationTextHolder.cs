/*
 * Looks up regulation names and descriptions in a serialized table of entries. Number types (cost,
 * rarity, card level) match on type alone, and their sub ID is formatted into the description.
 * Other types match on both type and sub ID. NeedCard descriptions are built from character names.
 * Every lookup returns null when no entry matches.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Tournament {
	/// <summary>
	/// レギュレーションの名前と説明を保持するクラス。
	/// </summary>
	public class RegulationTextHolder : MonoBehaviour {

		[System.Serializable]
		private class TextInfo {
			public RegulationDef.RegulationType		type_		= RegulationDef.RegulationType.None;
			public int								sub_id_;
			public string							name_		= string.Empty;
			public string							description_= string.Empty;
		}
		[SerializeField]
		private TextInfo[]	text_info_;


		/// <summary>
		/// タイプとサブIDから名前を引く。
		/// </summary>
		public string getNameText(RegulationDef.RegulationType in_type, int in_sub_id) {
			// For number types the sub ID is a value, not a key, so only the first entry of that
			// type is used.
			if( RegulationUtility.isNumberType(in_type) ) {
				TextInfo text_info = getTextInfo(in_type);
				if( text_info != null ) {
					return text_info.name_;
				}
			}
			else {
				TextInfo text_info = getTextInfo(in_type, in_sub_id);
				if( text_info != null ) {
					return text_info.name_;
				}
			}
			return null;
		}

		/// <summary>
		/// タイプとサブIDから説明を引く。
		/// </summary>
		public string getDescriptionText(RegulationDef.RegulationType in_type, int in_sub_id) {
			if( RegulationUtility.isNumberType(in_type) ) {
				TextInfo text_info = getTextInfo(in_type);
				if( text_info != null ) {
					// The description acts as a format string: with sub ID 3, a {0} in it becomes
					// 3.
					return string.Format(text_info.description_, in_sub_id);
				}
			}
			else {
				TextInfo text_info = getTextInfo(in_type, in_sub_id);
				if( text_info != null ) {
					return text_info.description_;
				}
			}
			return null;
		}

		/// <summary>
		/// タイプと必須カードの文字列から説明を引く。
		/// </summary>
		public string getDescriptionText(RegulationDef.RegulationType in_type, string in_need_card) {
			TextInfo text_info = getTextInfo(in_type);
			if(text_info != null){
				List<int> need_card_list = RegulationUtility.getNeedCardList(in_need_card);
				string need_card_string = string.Empty;
				int index  = 0;
				// カード名を作る。
				foreach(int character_id in need_card_list) {
					CharacterBase character = GameSystem.master_storage.getCharacter(character_id);
					if(character != null) {
						// Names are joined with a separator except after the last list entry, so
						// ids 101,205 give name1・name2 followed by the description. Ids with no
						// character are skipped.
						if(index < need_card_list.Count - 1){
							need_card_string += character.name + "・";
						}
						else { 
							need_card_string += character.name;
						}
					}
					++index;
				}
				return need_card_string + text_info.description_;
			}
			return null;
		}

		private TextInfo getTextInfo(RegulationDef.RegulationType in_type, int in_sub_id) {
			// Returns the first entry, in array order, whose type and sub ID both match.
			foreach(TextInfo text in text_info_) {
				if( text.type_ == in_type && text.sub_id_ == in_sub_id ) {
					return text;
				}
			}
			return null;
		}

		private TextInfo getTextInfo(RegulationDef.RegulationType in_type) {
			foreach(TextInfo text in text_info_) {
				if( text.type_ == in_type ) {
					return text;
				}
			}
			return null;
		}
	}
}
