/*
 * Supplies popup texts from message_, which is indexed by Type.
 */
using UnityEngine;

namespace ellania.Gasha
{
public class NormalGashaDirecPopup : MonoBehaviour
{
	public enum Type
	{
		CaltavanStory,		// サクスェスストーリー
	}
	
	[SerializeField]
	private string[] message_;
	
	public string getMessage( Type type )
	{
		string ret_msg;
		switch( type )
		{
		case Type.CaltavanStory:
			{
				var instance = Singleton<NormalGashaDirection>.instance;
				var gasha_result_data = instance.result_data;
				var quest = gasha_result_data.gasha_exec_response_.card_list[gasha_result_data.direc_count_].caltavan_story.quest_info;
				// The template gets the current card's quest area name as {0} and place name as
				// {1}; the card is picked by direc_count_ from the exec response's card list.
				ret_msg = string.Format(message_[(int)type],quest.area_name,quest.place_name);
			}
			break;
		
		default:
				ret_msg = message_[(int)type];
			break;
		}
		return ret_msg;
	}
}
}
