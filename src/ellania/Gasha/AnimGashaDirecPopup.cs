/*
 * Builds the popup text for the gasha direction from the serialized message_ array, indexed by the
 * integer value of Type. Its placeholders are filled from the current result data or the user
 * data.
 */
using UnityEngine;
using LitJson;

namespace ellania.Gasha
{
	public class AnimGashaDirecPopup : MonoBehaviour
	{
		public enum Type
		{
			AnimContinue,
			CpShortage,
			CaltavanStory,
		}

		[SerializeField]
		private string[] message_;

		public string getMessage(Type type)
		{
			string message;
			switch (type) {
			case Type.AnimContinue: {
				GachaPack gasha_pack = Singleton<AnimGashaDirection>.instance.result_data.gasha_pack_;
				UserData user_data = GameSystem.instance.game_data.user_data;
				string item_name = GashaUtility.getItemNameG1(gasha_pack);
				// {0} is the item name, {1} the pack's g1_point and {2} the user's cp_num.
				message = string.Format(message_[(int)type], item_name, gasha_pack.g1_point, user_data.cp_num);
				break;
			}
			case Type.CaltavanStory: {
				GashaResultData result_data = Singleton<AnimGashaDirection>.instance.result_data;
				// Uses the card at direc_count_ in the result's card list.
				QuestShowInfo quest_info =
					result_data.gasha_exec_response_.card_list
						[result_data.direc_count_].caltavan_story.quest_info;
				message = string.Format(message_[(int)type], quest_info.area_name, quest_info.place_name);
				break;
			}
			default: {
				message = message_[(int)type];
				break;
			}
			}
			return message;
		}
	}
}
