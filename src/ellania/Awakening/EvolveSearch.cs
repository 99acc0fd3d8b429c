/*
 * Looks up a card's evolution targets and required materials in the master data and matches them
 * against the user's cards. DoEvolveCheck says whether the card can evolve. GetEvolveMaterialArray
 * returns one material id array per target and refills AwakeningMain's after_id_list and
 * evolution_id_list in the same order. GetEvolveMaterialFlg picks one owned card for each required
 * material.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Awakening
{
	// 自分のキャラクターの進化先を探すクラス
	public class EvolveSearch
	{
		private MasterStorage master_storage_;
		private GameData game_data_;

		private List<int> evolution_id_list_ = new List<int>();

		public EvolveSearch()
		{
			master_storage_ = GameSystem.master_storage;
			if(master_storage_ == null) {
				Debug.Log("master_storage is null");
			}
			game_data_ = GameSystem.instance.game_data;
		}

		public List<int> evolution_id_list
		{
			get{ return evolution_id_list_; }
		}
		
		// 進化先のキャラクターを取得
		// returnは進化先が存在するかどうかのフラグ
		public bool DoEvolveCheck(CardEntity in_icon)
		{
			int[] evolution_id_array = GetEvolutionIdArray(in_icon);
			return EvolveFlg(evolution_id_array);
		}

		// 進化素材を取得
		public List<int[]> GetEvolveMaterialArray(CardEntity in_icon)
		{
			return GetMaterialIdArray(GetEvolutionIdArray(in_icon));
		}

		// 素材が足りているかをチェック
		// 足りている場合はcard_list.instance_idが返る。足りていない場合は-1が返る
		public List<long> GetEvolveMaterialFlg(long in_base_instance_id, int[] in_material_id)
		{
			// Each required id, in order, takes the first owned card with that base_id that is not
			// the base card, not locked, in no party and not already picked; otherwise it gets -1.
			// Example: ids [5, 5] with owned base-5 cards 10 (locked), 11 and 12 give [11, 12];
			// with only card 11 they give [11, -1].
			List<long> return_material_list = new List<long>();

			// 必要素材番号から
			for(int i = 0; i < in_material_id.Length; i++) {
				bool is_material_shortage = false;

				foreach(CardData card_data in game_data_.card_list_) {
					// 素材を見つけたら
					if(in_material_id[i] == card_data.base_id) {
						bool is_duplicate_flg = false;
						bool is_lock_flg = (card_data.is_lock == 0) ? false : true;
						// 選択しているベースキャラは素材キャラクターに使用できないようにする
						if(card_data.card_id == in_base_instance_id) {
							// 既にベースキャラになっているキャラは素材にさせない。
							is_duplicate_flg = true;
						}else if(is_lock_flg == true){
							// ロックされているキャラは使用させない。
							is_duplicate_flg = true;
						}else if(InPartyCheck(card_data.card_id, game_data_.party_) == true) {
							// パーティ入りしているキャラは使用できないようにする
							is_duplicate_flg = true;
						}else {
							// 必要なキャラでまだ選ばれていないキャラクター
							foreach(long return_material_id in return_material_list) {
								if(return_material_id == card_data.card_id) {
									is_duplicate_flg = true;
									break;
								}
							}
						}
						
						// 素材として使われていないカードが見つかった時
						if(is_duplicate_flg == false) {
							// is_material_shortage becomes true here, meaning a usable card was
							// found; if it stays false, -1 is added below.
							is_material_shortage = true;
							return_material_list.Add(card_data.card_id);
							break;
						}
					}
				}

				// 足りない素材がある場合に-1を入れる
				if(is_material_shortage == false) {
					return_material_list.Add(-1L);
				}
			}
			
			return return_material_list;
		}

		// 進化先を管理しているテーブルからデータを取得する
		private int[] GetEvolutionIdArray(CardEntity in_icon)
		{
			int[] return_array = GameSystem.master_storage.getCharacter(in_icon.base_.base_id).evolution_id;
			return return_array;
		}

		private bool EvolveFlg(int[] in_evolution_id)
		{
			// リストがnullの場合や中身が空の場合は進化できないようにする。
			if(in_evolution_id == null) {
				// A null or empty target array, or any target equal to -1, means the card cannot
				// evolve.
				return false;
			}else if(in_evolution_id.Length == 0) {
				return false;
			}else {
			}
			
			// 進化素材の数だけ見る
			if(in_evolution_id.Length >= 1) {
				foreach(int evolution_id in in_evolution_id) {
					if(evolution_id == -1) {
						return false;
					}
				}
			}
			return true;
		}

		// 進化素材で使用する画像idの取得
		private List<int[]> GetMaterialIdArray(int[] in_evolution_id)
		{
			AwakeningMain awakening_main = Singleton<AwakeningMain>.instance;

			List<int[]> material_list = new List<int[]>();
			// 進化先がない場合は何の処理も行わない
			if(EvolveFlg(in_evolution_id) == false) {
				return material_list;
			}else {}
			
			// 進化対象のキーからデータを取得
			awakening_main.after_id_list.Clear();
			awakening_main.evolution_id_list.Clear();

			foreach(int character_id in in_evolution_id) {
				UnityEngine.Debug.Log("***** character_id : " + character_id);
				// Only the first EvolveBase with a matching after_id is used. A target with no
				// entry adds nothing, so the three lists stay aligned with each other but can be
				// shorter than the target array.
				foreach(EvolveBase evolve in master_storage_.evolve_) {
					if(evolve.after_id == character_id) {
						int[] material_id = null;
						material_id = evolve.material_id;
						material_list.Add(material_id);
						awakening_main.after_id_list.Add(evolve.after_id);
						awakening_main.evolution_id_list.Add(evolve.evolve_id);
						break;
					}
				}
			}

			return material_list;
		}

		// パーティ入りしているかの判定
		private bool InPartyCheck(long in_instance_id, PartyData[] in_party)
		{
			// A card is in a party when any party's member list holds its card_id.
			foreach(PartyData data in in_party) {
				foreach(int instance_id in data.member) {
					if(instance_id == in_instance_id) {
						return true;
					}
				}
			}
			return false;
		}

	}
}
