/*
 * Shows the evolution patterns for one base card. createAwakeningWindow spawns one
 * AwakeningMaterialWindow per material pattern from a pool, plus one tab per pattern, and
 * setMaterialPatternData switches the shown window when a tab is tapped. setMaterialAndMoney
 * pushes the current window's owned material ids and gold cost into AwakeningTop's awakening_data
 * and the money display. current_window_number_ is the index shared by the windows,
 * evolution_id_list_ and AwakeningMain.evolution_id_list. deleteAwakeningWindow resets that index
 * and despawns everything; it runs in Awake and OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

namespace ellania
{
	namespace Awakening
	{
		public class AwakeningMaterialWindowGroup : MonoBehaviour 
		{
			[SerializeField]
			private Transform window_object_;
			[SerializeField]
			private SpriteNumber money_object_ = null;
			[SerializeField]
			private Transform offset_;
			[SerializeField]
			private AwakeningBaseWindow awakening_base_window_ = null;
			[SerializeField]
			private RaidBoss.SpiritList pattern_list_ = null;
			
			private List<AwakeningMaterialWindow> material_window_list_ = new List<AwakeningMaterialWindow>();
			/// <summary>
			/// Material id arrays, one per pattern, as returned by EvolveSearch.
			/// </summary>
			private List<int[]> evolution_id_list_ = new List<int[]>();
			private int current_window_number_ = 0;
			private SpawnPool spawn_pool_;
			private AwakeningTop awakening_top_;
			private EvolveSearch evolve_search_;
			private List<KeyValuePair<int ,AwakeningPattern>> awakening_pattern_list_ = new List<KeyValuePair<int, AwakeningPattern>>();

			public List<AwakeningMaterialWindow> material_window_list
			{get { return material_window_list_;}}

			public int current_window_number
			{get {return current_window_number_;}}

			public SpriteNumber money_object
			{get {return money_object_;}}

			public RaidBoss.SpiritList pattern_list
			{
				get { return pattern_list_; }
			}

			public List<int[]> evolution_id_list
			{
				get { return evolution_id_list_; }
			}

			/// <summary>
			/// With one pattern, its window and tab start active. With several, every window and
			/// tab starts off, and the awakening button stays in no-awakening mode until a tab is
			/// tapped. Windows are appended to material_window_list_, so it relies on
			/// deleteAwakeningWindow having emptied that list.
			/// </summary>
			public void createAwakeningWindow(ListCharacterData in_icon)
			{
				// パターンの検索
				evolve_search_ = new EvolveSearch ();
				evolution_id_list_.Clear();
				evolution_id_list_ = evolve_search_.GetEvolveMaterialArray (in_icon.card_entity);
				if (evolution_id_list_.Count <= 0)
				{
					// 進化パターンが0の場合は処理をしない
					return;
				}
				// ウインドウを出す
				float pos_x = 0;
				for(int i = 0; i < evolution_id_list_.Count;)
				{
					int [] id_list = evolution_id_list_[i];
					// 素材を持っているかを検索する
					List<long> material_have_list = evolve_search_.GetEvolveMaterialFlg( in_icon.card_entity.base_.card_id , id_list);

					// Every window spawns at x = 0, y = -40, because pos_x is never advanced; they
					// overlap, and only the selected one is shown.
					Transform transform = spawn_pool_.Spawn(window_object_);
					transform.gameObject.SetActive(true);

					transform.localPosition = new Vector3(pos_x, -40, 0);

					AwakeningMaterialWindow material_window = transform.gameObject.GetComponent<AwakeningMaterialWindow>();
					// 情報づけ
					material_window.setMaterialData(id_list ,material_have_list);

					// Gold comes from the evolve id at the same index in AwakeningMain's list, so
					// that list needs at least as many entries as there are patterns.
					var evolId = Singleton<AwakeningMain>.instance.evolution_id_list[i];
					material_window.need_gold = GameSystem.master_storage.getEvolve(evolId).need_gold;

					material_window_list_.Add(material_window);
					i++;
				}

				pattern_list_.allDespawn();
				awakening_pattern_list_.Clear();
				//　パターンのステッキ数を増やす
				pattern_list_.spawn(material_window_list_.Count);
				// Tabs get indices counting down from Count - 1 in the order the stack yields
				// them, so three windows give 2, 1, 0. Each sprite name comes from the stack key
				// instead; key 1 gives evolution_pattern_01.
				int pattern_num = material_window_list_.Count - 1;
				foreach(var x in pattern_list_.stack.ToArray())
				{
					var data = (KeyValuePair<int, Transform>)x;
					var sprite = data.Value.GetComponent<tk2dSprite>();
					sprite.SetSprite("evolution_pattern_" + data.Key.ToString("D2"));
					AwakeningPattern pattern = data.Value.GetComponent<AwakeningPattern>();
					pattern.setPatternIndex(pattern_num);
					awakening_pattern_list_.Add(new KeyValuePair<int, AwakeningPattern>(data.Key ,pattern));
					pattern_num -=1;
				}
				// 初期素材の状態の設定
				setMaterialAndMoney(material_window_list_[current_window_number_]);

				//　パターンが2つ以上の時は、アクティブオフにする。
				if(material_window_list_.Count > 1)
				{
					foreach(var item in material_window_list_)
					{
						item.gameObject.SetActive(false);
					}

					foreach(var pattern in awakening_pattern_list_)
					{
						pattern.Value.offPattern();
					}

					awakening_base_window_.base_icon_awake.gameObject.SetActive(false);
					awakening_base_window_.setInActiveSelectMaterialText(true);
					awakening_top_.awakening_button_controller.noAwakeningMode();
				}
				else
				{
					awakening_pattern_list_[0].Value.onPattern();
					awakening_base_window_.base_icon_awake.gameObject.SetActive(true);
					awakening_base_window_.setInActiveSelectMaterialText(false);
				}

			}

			/// <summary>
			/// Switches the shown window to in_index and recomputes owned materials for every
			/// window against the base card. It then pushes the current window's materials and
			/// gold, and turns on only the tab whose key matches the new index.
			/// </summary>
			public void setMaterialPatternData(int in_index)
			{
				//　現在のパターンをアクティブオフ
				material_window_list_[current_window_number_].gameObject.SetActive(false);
				current_window_number_ = in_index;
				//　クリックされたパターンをアクティブオン
				material_window_list_[current_window_number_].gameObject.SetActive(true);
				// 素材の状態変更
				for (int i = 0; i < material_window_list_.Count && i < evolution_id_list_.Count; ++i)
				{
					int[] ids = evolution_id_list_[i];
					List<long> have_id = evolve_search_.GetEvolveMaterialFlg(awakening_base_window_.base_icon_base.card_entity.base_.card_id , ids);
					material_window_list_[i].setMaterialData(ids ,have_id);
				}
				setMaterialAndMoney(material_window_list_[current_window_number_]);
				awakening_base_window_.setAwakeBaseIcon();
				//　パターン再配置(下部UI)
				//　写真の再配置
				foreach(KeyValuePair<int ,AwakeningPattern> data in awakening_pattern_list_)
				{
					if(data.Key == current_window_number_)
					{
						//　状態変更
						data.Value.onPattern();
					}
					else
					{
						data.Value.offPattern();
					}
				}
				awakening_base_window_.base_icon_awake.gameObject.SetActive(true);
				awakening_base_window_.setInActiveSelectMaterialText(false);

				awakening_top_.setAwakeningButton();
			}

			private void Awake()
			{
				// The pool named material_window sits under offset_ at the origin. awakening_top_
				// is read from AwakeningMain here, so AwakeningMain must already be available.
				spawn_pool_ = PoolManager.Pools.Create("material_window");
				spawn_pool_.gameObject.transform.parent = offset_;
				spawn_pool_.gameObject.transform.localPosition = Vector3.zero;
				spawn_pool_.CreatePrefabPool(new PrefabPool(window_object_));
				awakening_top_ = Singleton<AwakeningMain>.instance.awakening_top;
				pattern_list_.initialize();
				deleteAwakeningWindow();
			}

			public void deleteAwakeningWindow()
			{
				// Passing null clears awakening_data's material list and shows zero gold.
				current_window_number_ = 0;
				setMaterialAndMoney(null);
				spawn_pool_.DespawnAll();
				material_window_list_.Clear();
			}

			public void setMoneyZero()
			{
				_setMoney(null);
			}

			/// <summary>
			/// Does nothing when there are no windows; otherwise it re-sends the current window's
			/// materials and gold.
			/// </summary>
			public void setCurrentManeyUpdate()
			{
				if(material_window_list_.Count <= 0)
				{
					return;
				}
				awakening_top_.awakening_data.material_instance_id_list = material_window_list_[current_window_number_].material_id_list;
				_setMoney(material_window_list_[current_window_number_]);
			}

			public void setMaterialAndMoney(AwakeningMaterialWindow in_window_data)
			{
				if(in_window_data != null)
				{
					awakening_top_.awakening_data.material_instance_id_list = in_window_data.material_id_list;
					_setMoney(in_window_data);
				}
				else
				{
					awakening_top_.awakening_data.material_instance_id_list.Clear();
					_setMoney(null);
				}
				awakening_top_.setAwakeningButton();
			}

			/// <summary>
			/// Gold shows 0 when no window is given or no base card is set; otherwise it shows the
			/// window's need_gold.
			/// </summary>
			private void _setMoney(AwakeningMaterialWindow in_window_data)
			{
				if(in_window_data == null || awakening_top_.awakening_data.base_card_data == null)
				{
					money_object_.number = 0;
					return;
				}
				money_object_.number = in_window_data.need_gold;
			}

			private void OnDisable()
			{
				deleteAwakeningWindow();
			}

			private void OnDestory()
			{
				pattern_list_.allDespawn();
			}

		}
	}
}
