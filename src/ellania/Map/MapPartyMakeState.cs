/*
 * Builds the field for the selected party. On entry it clears the field, selects the party button
 * and collects the character ids the party and the friend need. It disposes bundles that are no
 * longer needed and queues the missing ones for loading. OnUpdate waits for AssetBundleManager to
 * finish, then builds the field and finishes. A load failure aborts the manager, prunes the
 * bundles again and sends "Error" to the party machine. The bundle dictionary is the map party's
 * own, so loaded bundles carry over between entries.
 */
namespace ellania.Map {
	/// <summary>
	/// マップ パーティ メイク.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapPartyMakeState : HutongGames.PlayMaker.FsmStateAction {
		/// <summary>
		/// Holds the same dictionary as map_party.asset_bundles, not a copy: removals and additions
		/// here change the map party's bundles.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, AssetBundleInterface> asset_bundles_ = null;
		private System.Collections.Generic.List<int> used_list_ = null;
		private MapMain map_main_ = null;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapPartyMakeState() {
		}
		
		public override void OnEnter()
		{
			map_main_ = MapMain.instance;

			ellania.Setting.PartyButtonGroup partyButtonGroup = map_main_.party_button_group;

			map_main_.map_party.clearField();

			partyButtonGroup.setCurrentParty(MapMain.instance.map_party.main_party_index);

			_loadParty(map_main_.map_party.party_data_list[map_main_.map_party.main_party_index], map_main_.friend_list.current_friend_data);

			_limitBattle();
		}
		
		public override void OnUpdate()
		{
			// makeField runs only after every queued bundle has finished, because it needs the
			// loaded characters.
			if (AssetBundleManager.IsDone) {
				map_main_.map_party.makeField(map_main_.map_party.party_data_list[map_main_.map_party.main_party_index], map_main_.friend_list.current_friend_data);
				Finish();
			}
		}

		public override void OnExit()
		{
			// On exit only used_list_ is emptied; its bundles stay in the shared dictionary for the
			// displayed field and for reuse on later entries.
			used_list_.Clear();
		}

		private void _clear()
		{
			foreach(int used in used_list_) {
				asset_bundles_[used].Dispose();
				asset_bundles_.Remove(used);
			}
			used_list_.Clear();
		}

		/// <summary>
		/// バトル出撃可能制限.
		/// </summary>
		private void _limitBattle()
		{
			int type = map_main_.quest_list.current_quest_data.limit_type;
			int[] limit_id = map_main_.quest_list.current_quest_data.limit_id;
			
			long[] member = map_main_.map_party.party_data_list[map_main_.map_party.main_party_index].member;
			
			// A party that fails the quest's sortie limit gets its sortie button disabled. It is
			// not re-enabled here.
			if (!LimitBattleUtility.IsBattleSortieOK((LimitBattleUtility.LimitBattleType)type, limit_id, member)) {
				map_main_.map_party.sortie_button.enabled = false;
			}
		}

		private void _loadParty(PartyData in_party, FriendData in_friend_data)
		{
			UnityEngine.Debug.Log("used :" + in_friend_data.card.base_id);
			System.Collections.Generic.Dictionary<int, AssetBundleInterface> asset_bundles = map_main_.map_party.asset_bundles;

			System.Collections.Generic.List<int> used_list = new System.Collections.Generic.List<int>();
			// Ids of 0 or below are empty slots and are skipped. Each card maps to a character's
			// sd_chara_id, added once. Example: members 10, 0 and 11, where both cards share
			// sd_chara_id 500 and the friend uses 501, give the list 500, 501.
			foreach (long id in in_party.member) {
				if (0 >= id) {
					continue;
				}
				CardData card_data = GameSystem.instance.game_data.getCard(id);
				UnityEngine.Debug.Log("used: "+card_data.base_id);
				CharacterBase character = GameSystem.master_storage.getCharacter(card_data.base_id);
				if (!used_list.Contains(character.sd_chara_id)) {
					used_list.Add(character.sd_chara_id);
				}
			}
			CharacterBase friend_chara = GameSystem.master_storage.getCharacter(in_friend_data.card.base_id);
			if (!used_list.Contains(friend_chara.sd_chara_id)) {
				used_list.Add(friend_chara.sd_chara_id);
			}

			asset_bundles_ = asset_bundles;
			used_list_ = used_list;
			// Pruning runs before loading, so unneeded bundles are released before new downloads
			// start.
			_refreshAssetBundle(asset_bundles_, used_list_);
			_loadAssetBundles(asset_bundles_, used_list_);
		}
		
		private void _refreshAssetBundle(System.Collections.Generic.Dictionary<int, AssetBundleInterface> in_asset_bundles, System.Collections.Generic.List<int> in_used_list)
		{
			// Keys are gathered first and removed afterwards, because removing from a Dictionary
			// while enumerating it throws.
			System.Collections.Generic.List<int> unuseds = new System.Collections.Generic.List<int>();
			
			foreach (System.Collections.Generic.KeyValuePair<int, AssetBundleInterface> asset_bundle in in_asset_bundles) {
				bool is_enable = false;
				foreach (int used in in_used_list) {
					if (used == asset_bundle.Key) {
						is_enable = true;
						break;
					}
				}
				
				if (!is_enable) {
					unuseds.Add(asset_bundle.Key);
				}
			}
			
			foreach(int unused in unuseds) {
				in_asset_bundles[unused].Dispose();
				in_asset_bundles.Remove(unused);
			}
			
			// UnloadUnusedAssets is an expensive call, so it runs only when at least one bundle
			// was actually removed.
			if (unuseds.Count > 0) {
				UnityEngine.Resources.UnloadUnusedAssets();
			}
		}
		
		private void _loadAssetBundles(System.Collections.Generic.Dictionary<int, AssetBundleInterface> in_asset_bundles, System.Collections.Generic.List<int> in_used_list)
		{
			// 初期化
			AssetBundleManager.Abort();
			// Aborts any earlier load, then registers _loadFailed as the failure callback before
			// queuing.
			AssetBundleManager.Load(null, null, null, _loadFailed);

			// Queues only ids not already in the dictionary, so bundles kept from an earlier entry
			// are reused instead of loaded again.
			foreach(int used in in_used_list) {
				bool used_flag = false;
				foreach(System.Collections.Generic.KeyValuePair<int, AssetBundleInterface> asset_bundle in in_asset_bundles) {
					if (used == asset_bundle.Key) {
						used_flag = true;
						break;
					}
				}
				if (!used_flag) {
					_loadAssetBundle(in_asset_bundles, used);
				}
			}
			
			AssetBundleManager.LoadStorageOrDownloadStart();
		}

		private void _loadFailed()
		{
			AssetBundleManager.Abort();
			_refreshAssetBundle(asset_bundles_, used_list_);
			// The failure cleanup prunes the bundles against used_list_, then sends "Error" to the
			// party machine.
			map_main_.sendEventParty("Error");
		}
		
		private void _loadAssetBundle(System.Collections.Generic.Dictionary<int, AssetBundleInterface> in_asset_bundles, int in_id)
		{
			// D8 pads the id to eight digits: id 1234 loads "battle/characters/00001234". Add
			// throws if the id is already a key, so callers must check for it first, as
			// _loadAssetBundles does.
			in_asset_bundles.Add(in_id, AssetBundleLoader2.Load("battle/characters/" + in_id.ToString("D8")));
		}
	}
}
