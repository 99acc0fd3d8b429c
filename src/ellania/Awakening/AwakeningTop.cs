/*
 * Holds the awakening top screen's selection and decides whether the awakening button is enabled.
 * setBaseCharacter stores the chosen base card in awakening_data and creates or deletes its
 * material windows. setAwakeningButton counts how many of each material id the current window
 * needs and checks the selected material instances. It also checks the base card's level against
 * its master maximum and the gold cost against the user's gold. It toggles the shortage markers
 * and money color, and enables the button only when every check passes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace ellania.Awakening
{
	public class AwakeningTop : MonoBehaviour
	{
		[SerializeField]
		private AwakeningBaseWindow base_window_;

		[SerializeField]
		private AwakeningMaterialWindowGroup material_window_group_;

		[SerializeField]
		private AwakeningButtonController awakening_button_controller_;

		[SerializeField]
		private tk2dUIItem awakening_button_item_;

		[SerializeField]
		private GameObject level_shortage_object_;

		[SerializeField]
		private GameObject material_shortage_object_;


		private AwakeningMain awakening_main_;

		private AwakeningData awakening_data_ = new AwakeningData();

		/// <summary>
		/// Maps each material base id of the current material window to how many copies it needs.
		/// MaterialCharacterIcon reads this map to decide which icons are masked.
		/// </summary>
		private Dictionary<int,int> material_dictionary_ = new Dictionary<int,int>();

		public AwakeningData awakening_data
		{
			get{return awakening_data_;}
		}

		public AwakeningMaterialWindowGroup material_window_group
		{
			get{ return material_window_group_; }
		}

		public AwakeningBaseWindow base_window
		{
			get{ return base_window_; }
		}

		public Dictionary<int,int> material_dictionary
		{
			get{ return material_dictionary_; }
		}

		public AwakeningButtonController awakening_button_controller
		{
			get{ return awakening_button_controller_; }
		}


		
		// BaseWindowに進化素材にあるベースキャラクターをセットする
		public void setBaseCharacter(ListCharacterData in_icon)
		{
			// A null icon clears the base card and deletes the material windows, so
			// isSetAwakeningBase then returns false.
			if(in_icon != null) {
				base_window_.setCharacter(in_icon.card_entity);
				awakening_data_.base_card_data = in_icon.card_entity.base_;
				material_window_group_.createAwakeningWindow(in_icon);
				base_window_.setAwakeBaseIcon();
			}else {
				base_window_.setCharacter(null);
				awakening_data_.base_card_data = null;
				material_window_group_.deleteAwakeningWindow();
			}
		}

		public void setAwakeningButton()
		{
			//覚醒ボタンをアクティブにするかどうか
			List<int> in_material_list = null;

			// The map is rebuilt on every call. For a window needing ids [3, 1, 3], the sorted
			// distinct ids are [1, 3], giving {1: 1, 3: 2}. With no evolution ids the map stays
			// empty and in_material_list stays null.
			material_dictionary_.Clear();
		 	if(material_window_group_.evolution_id_list.Count > 0) {
				// 現在のmaterial_windowの進化素材取得
				in_material_list = new List<int>(material_window_group_.evolution_id_list[material_window_group_.current_window_number]);
				// 昇順にソート
				List<int> sorted_material_id = new List<int>(in_material_list);
				sorted_material_id.Sort();

				// 重複している進化素材IDを削除 
				int[] distinct_material_id = sorted_material_id.Distinct().ToArray();

				// 重複している進化素材IDの数をカウント
				foreach(int distinct_id in distinct_material_id) {
					int id_count = 0;
					for( int i = 0; i < in_material_list.Count; i++) {
						if(in_material_list[i] == distinct_id) {
							id_count++;
						}
					}
					material_dictionary_.Add(distinct_id,id_count);
				}
			}else {}

			material_shortage_object_.SetActive(false);
			// The flag starts true, and each failed check below sets it false; no check sets it
			// back.
			bool evolution_flg = true;

			// ベースキャラがいてかつ素材が設定されている場合
			if(awakening_data_.base_card_data == null) {
				evolution_flg = false;
			}else{
				MasterStorage master_storage = GameSystem.master_storage;
				if(awakening_data_.base_card_data.card_id <= 0) {
					evolution_flg = false;
				}else{
					if(awakening_data_.material_instance_id_list.Count > 0) {
						// A -1 instance id is the same marker EvolveSearch.GetEvolveMaterialFlg
						// uses for a missing material. It shows the shortage marker and stops the
						// loop.
						foreach(long material_instance_id in awakening_data_.material_instance_id_list) {
							// 素材キャラクターの数足りているかのチェック
							if(material_instance_id == -1) {
								// 素材が設定されていない場合は変身不能とする。
								material_shortage_object_.SetActive(true);
								evolution_flg = false;
								break;
							}

							foreach(int id in in_material_list) {
								// A needed id fails when the map requires more copies than
								// getUsefulMaterialNum reports. The break leaves only this inner
								// loop.
								int useful_count = CardUtility.getUsefulMaterialNum(id, material_instance_id);

								if(material_dictionary_[id] > useful_count) {
									evolution_flg = false;
									material_shortage_object_.SetActive(true);
									break;
								}else{}
							}
						}
					}else {}
				}

				// The level check runs whenever a base card is set, even after a material failure,
				// so both shortage markers can show together.
				CharacterBase character_data = master_storage.getCharacter(awakening_data_.base_card_data.base_id);

				if(awakening_data_.base_card_data.level < character_data.max_level) {
					level_shortage_object_.SetActive(true);
					evolution_flg = false;
				}else {
					level_shortage_object_.SetActive(false);
				}
			}
			
			// 進化ベースがない場合はボタンは無効にする
			if(awakening_main_.awakening_top.base_window.base_icon_awake.gameObject.activeSelf == false) {
				// When the awakened base icon is hidden, both markers are hidden and the cost is
				// set to zero, so the money check below compares a zero cost.
				level_shortage_object_.SetActive(false);
				material_shortage_object_.SetActive(false);
				awakening_main_.awakening_top.material_window_group.setMoneyZero();

			}else{
				awakening_main_.awakening_top.material_window_group.setCurrentManeyUpdate();
			}

			// 覚醒に必要なマネーが足りているかのチェック
			material_window_group_.money_object.color = Color.white;
			// Both branches above update the money object before this check reads its number; a
			// cost above the user's gold turns it red.
			int user_money = GameSystem.instance.game_data.user_data.gold_num;
			if(material_window_group_.money_object.number > user_money) {
				material_window_group_.money_object.color = Color.red;
				evolution_flg = false;
			}
			
			if(evolution_flg == true) {
				awakening_main_.awakening_button_ctl.awakeningMode();
				awakening_button_item_.enabled = true;
			}else {
				awakening_main_.awakening_button_ctl.noAwakeningMode();
				awakening_button_item_.enabled = false;
			}
		}

		// ベースキャラクターの有無を見る。素材はとりあえず見ない
		public bool isSetAwakeningBase()
		{
			if(awakening_data_.base_card_data != null) {
				return true;
			}else{
				return false;
			}
		}

		/// <summary>
		/// setAwakeningButton uses awakening_main_, so it depends on this Awake having run.
		/// </summary>
		private void Awake()
		{
			awakening_main_ = Singleton<AwakeningMain>.instance;
		}
	}
}
