/*
 * Fills a result panel comparing a card's stats before and after training. Each inspector entry
 * picks one stat by its type and shows the new value along with a coloured difference. Max level
 * and max friendship level come from master data looked up by after.base_id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace ellania.TrainingAwakeningCommon
{
	public class ProductionResultController : MonoBehaviour {
		[Serializable]
		private enum ResultStatusType {
			eLv,
			eHp,
			eAtk,
			eDef,
			eRecover,
			eGuts,
			eSkill,
			eFriendshipLevel
		}

		[Serializable]
		private class ProductionResultData {
			public ResultStatusType type { get { return type_; } }
			public string item_name { get { return item_name_; } }
			public TextMesh now_status { get { return now_status_; } }
			public TextMesh diff_status { get { return diff_status_; } }

			[SerializeField] ResultStatusType type_;
			[SerializeField] string item_name_;
			[SerializeField] TextMesh now_status_;
			[SerializeField] TextMesh diff_status_;
		}

		[SerializeField] string plus_color_;
		[SerializeField] string minus_color_;
		[SerializeField] TextMesh max_level_;
		[SerializeField] TextMesh max_friendship_level_;

		[SerializeField]
		List< ProductionResultData > production_result_list_ = new List< ProductionResultData >();

		public void setSynthesisResultData( CardData before, CardData after ) {
			foreach( ProductionResultData data in production_result_list_ ) {
				// The entry's type alone decides which stat it shows; two entries with the same
				// type both show that stat.
				switch( data.type ) {
					case ResultStatusType.eLv:
						_setSynthesisData( data, before.level, after.level );
						break;
					case ResultStatusType.eHp:
						_setSynthesisData( data, before.hp, after.hp );
						break;
					case ResultStatusType.eAtk:
						_setSynthesisData(data, before.atk, after.atk );
						break;
					case ResultStatusType.eDef:
						_setSynthesisData( data, before.def, after.def );
						break;
					case ResultStatusType.eRecover:
						_setSynthesisData( data, before.rec, after.rec );
						break;
					case ResultStatusType.eGuts:
						_setSynthesisData( data, before.guts, after.guts );
						break;
					case ResultStatusType.eSkill:
						_setSynthesisData( data, before.skill_lv, after.skill_lv );
						break;
					case ResultStatusType.eFriendshipLevel:
						_setSynthesisData( data, before.friendship_level, after.friendship_level );
						break;
				}
			}

			// Master data is looked up with the after card's base_id.
			CharacterBase character = GameSystem. master_storage.getCharacter( after.base_id );
			max_level_. text = character.max_level    .ToString();
			max_friendship_level_.text = character.max_friendship_lv.ToString();
		}

		private void _setSynthesisData( ProductionResultData data, int before_status, int after_status ) {
			data.now_status.text = after_status.ToString();
			int diff = after_status - before_status;
			// Uses rich-text colour tags. A negative difference takes the minus colour and keeps
			// its own sign; zero or more gets "+". Example: 10 to 13 shows "+3" in the plus
			// colour, while 10 to 8 shows "-2" in the minus colour.
			string plus_minus_color = ( diff < 0 ) ? "<color=" + minus_color_ + ">" : "<color=" + plus_color_ + ">+";
			data.diff_status.text = plus_minus_color + diff.ToString() + "</color>";
		}
	}
}
