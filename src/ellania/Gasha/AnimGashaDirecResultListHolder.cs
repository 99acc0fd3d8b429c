/*
 * Shows the gasha result cards as a character icon list with every icon's collider off, using the
 * sort order stored in the scene parameter. On an icon press it saves the current sort back and
 * opens the character information scene.
 */
using UnityEngine;
using LitJson;

namespace ellania.Gasha
{
	public class AnimGashaDirecResultListHolder : CharacterListHolder<AnimGashaDirection>
	{
		public void createList()
		{
			CardData[] list = GashaUtility.createResultCardDataArray();
			
			GashaResultData result_data = GameSystem.scene_manager.getParameter() as GashaResultData;
			sort_type = result_data.sort_type_;
			
			character_list.createCharacterList(list);
			foreach (ListCharacterData data in character_list.character_list) {
				data.is_enable_collider = false;
			}
			
			setSort();
			character_list.startSpawn();
		}

		protected override void _pushIconEvent(ListCharacterIcon in_icon)
		{
			se_holder_.playSe("select");
			GashaResultData result_data = GameSystem.scene_manager.getParameter() as GashaResultData;
			// Stored in the same parameter object that createList reads, so a rebuilt list keeps
			// this order.
			result_data.sort_type_ = sort_type_;
			ellania.CharacterInfo.CharacterInfoData character_info_data = 
				GashaUtility.getCharacterInfoData(in_icon.card_entity.base_);
			GameSystem.scene_manager.setScene("CharacterInfomation", character_info_data);
		}

		private void Start()
		{
			// se_holder_ is assigned only here, so icon presses rely on Start having run.
			se_holder_ = Singleton<AnimGashaDirection>.instance;
		}
	}
}
