/*
 * One material window for one evolution pattern. It stores the owned-material instance ids and the
 * gold cost. It turns the pattern's required character ids into placeholder icons and queues their
 * images with the shared IconManager.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania
{
	namespace Awakening
	{
		public class AwakeningMaterialWindow : MonoBehaviour 
		{
			[SerializeField]
			private List<MaterialCharacterIcon> material_icon_list_ = null;

			private List<long> material_id_list_ = new List<long>();
			/// <summary>
			/// One flag per icon slot, so each slot's loadCallback is registered with the
			/// IconManager only once, however often the icons are reset.
			/// </summary>
			private List<bool> load_once_flg_list_ = new List<bool>{false,false,false,false,false,false,false,false,false,false};
			private IconManager icon_manager_;
			private int need_gold_ = 0;

			public List<long> material_id_list
			{ get {return material_id_list_;}}

			public int need_gold
			{
				get { return need_gold_;}
				set { need_gold_ = value;}
			}

			// 必要素材を入れる
			public void setMaterialData(int[] in_evolution_id_list ,List<long> in_have_id_list)
			{
				// Keeps a reference to the caller's list rather than a copy;
				// AwakeningMaterialWindowGroup passes that same list on to awakening_data.
				material_id_list_.Clear();
				material_id_list_ = in_have_id_list;
				_setMaterialListIcon (in_evolution_id_list ,material_id_list_);
			}


			/// <summary>
			/// If there are more materials than icon slots, it logs an error and leaves the icons
			/// as they were. Otherwise it hides every slot, then shows slot i for material i, built
			/// from the master character of in_evolution_id_list[i] with level -1. One download
			/// call then covers all the slots.
			/// </summary>
			private void _setMaterialListIcon(int[] in_evolution_id_list , List<long> in_material_id_list_)
			{
				if(material_icon_list_.Count < in_material_id_list_.Count)
				{
					Debug.LogError("material icon count out of bounds : " + material_icon_list_.Count + "<" + in_material_id_list_.Count);
					return;
				}
				
				for (int i = 0; i < material_icon_list_.Count; ++i)
				{
					material_icon_list_[i].gameObject.SetActive(false);
				}

				icon_manager_ = GameSystem.instance.icon_manager;
				for (int i = 0; i < in_material_id_list_.Count; ++i)
				{
					material_icon_list_[i].gameObject.SetActive(true);
					
					CardEntity card = new CardEntity();
					card.base_ = new CardData();
					CharacterBase character = GameSystem.master_storage.getCharacter(in_evolution_id_list[i]);
					card.chara_ = character;
					card.base_.base_id = character.base_id;
					card.base_.level = -1;
					material_icon_list_[i].setCharacterIcon(card ,in_material_id_list_[i]);
					
					// icon読み込みコールバックの上書き
					if (load_once_flg_list_[i] == false)
					{
						load_once_flg_list_[i] = true;
						icon_manager_.addUpdateCallback(material_icon_list_[i].loadCallback);
					}
				}		
				
				icon_manager_.download();
			}
		}
	}
}
