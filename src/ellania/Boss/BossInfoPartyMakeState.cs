/*
 * Builds the party field for the main party, in two steps. OnEnter shows the party menu, clears
 * the field, marks the current party button and starts loading the character asset bundles that
 * the party members and the friend need, disposing bundles that are no longer needed. OnUpdate
 * polls AssetBundleManager each frame. Once loading is done, it builds the field with the friend,
 * resets the party cost display to 0 and finishes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoPartyMakeState : FsmStateAction 
	{
		public override void OnEnter()
		{
			Map.MapParty map_party_ = Singleton<BossInfoMain>.instance.party_menu.map_party;

			Singleton<BossInfoMain>.instance.party_menu.setActive(true);

			map_party_.clearField();

			Singleton<BossInfoMain>.instance.party_button_group.setCurrentParty(map_party_.main_party_index);

			PartyData party_data =
				map_party_.party_data_list[map_party_.main_party_index];

			// This needs a party list already on map_party, cards on game_data for getCard, and a
			// non-null friend_data, because the friend's card is read while collecting bundles.
			_loadParty(party_data, Singleton<BossInfoMain>.instance.friend_data);
		}

		public override void OnUpdate() 
		{
			if(AssetBundleManager.IsDone)
			{
				Map.MapParty map_party_ = Singleton<BossInfoMain>.instance.party_menu.map_party;

				PartyData party_data =
					map_party_.party_data_list[map_party_.main_party_index];

				// Nothing here runs until IsDone is true; the party is read again from map_party
				// rather than kept from OnEnter.
				map_party_.makeField(party_data, Singleton<BossInfoMain>.instance.friend_data);

				Singleton<BossInfoMain>.instance.party_menu.party_cost.resetPoint(0);

				Finish();
			}
		}

		public override void OnExit()
		{
		}

		// パーティ情報、アセットバンドルの搬入
		private void _loadParty(PartyData in_party, FriendData in_friend_data)
		{
			Debug.Log("used :"+in_friend_data.card.base_id);
			Dictionary<int, AssetBundleInterface> asset_bundles =
				Singleton<BossInfoMain>.instance.party_menu.map_party.asset_bundles;
			// Member ids of 0 or less mark empty slots and are skipped. Each sd_chara_id is listed
			// once, so two cards using one model load a single bundle. The friend's model is added
			// last.
			List<int> used_list = new List<int>();

			CharacterBase character;
			foreach(long id in in_party.member)
			{
				if(id <= 0) continue;

				CardData card = GameSystem.instance.game_data.getCard(id);
				character = GameSystem.master_storage.getCharacter(card.base_id);
				Debug.Log("used: "+card.base_id);
				if(!used_list.Contains(character.sd_chara_id))
				{
					used_list.Add(character.sd_chara_id);
				}
			}

			character = GameSystem.master_storage.getCharacter(in_friend_data.card.base_id);
			if(!used_list.Contains(character.sd_chara_id))
			{
				used_list.Add(character.sd_chara_id);
			}

			_refreshAssetBundle(asset_bundles, used_list);
			_loadAssetBundles(asset_bundles, used_list);
		}
		
		private void _refreshAssetBundle(Dictionary<int, AssetBundleInterface> in_asset_bundles, List<int> in_used_list)
		{
			// Stale keys are collected first and then disposed and removed, since a Dictionary
			// cannot be changed while it is enumerated. UnloadUnusedAssets runs only if at least
			// one bundle was removed.
			List<int> unused_list = new List<int>();
			foreach(KeyValuePair<int, AssetBundleInterface> pair in in_asset_bundles)
			{
				bool is_used = false;
				foreach(int id in in_used_list)
				{
					if(id == pair.Key)
					{
						is_used = true;
						break;
					}
				}
				
				if(!is_used)
				{
					unused_list.Add(pair.Key);
				}
			}

			foreach(int id in unused_list)
			{
				in_asset_bundles[id].Dispose();
				in_asset_bundles.Remove(id);
			}

			if(unused_list.Count > 0)
			{
				Resources.UnloadUnusedAssets();
			}
		}

		private void _loadAssetBundles(Dictionary<int, AssetBundleInterface> in_asset_bundles, List<int> in_used_list)
		{
			// Only ids missing from the dictionary are queued, so the bundles kept by the refresh
			// are reused. The two calls after the loop start the queued work that OnUpdate waits
			// on.
			foreach(int id in in_used_list)
			{
				bool is_loaded = false;
				foreach(KeyValuePair<int, AssetBundleInterface> pair in in_asset_bundles)
				{
					if(id == pair.Key)
					{
						is_loaded = true;
						break;
					}
				}
				if(!is_loaded)
				{
					_loadAssetBundle(in_asset_bundles, id);
				}
			}
			AssetBundleManager.Load(null, null, null, null);
			AssetBundleManager.LoadStorageOrDownloadStart();
		}

		private void _loadAssetBundle(Dictionary<int, AssetBundleInterface> in_asset_bundles, int in_id)
		{
			// The id is padded to eight digits, so 7 becomes "battle/characters/00000007". Add
			// throws on a duplicate key, which the presence check in the caller avoids.
			in_asset_bundles.Add(in_id, AssetBundleLoader2.Load("battle/characters/" + in_id.ToString("D8")));
		}
	}
}
