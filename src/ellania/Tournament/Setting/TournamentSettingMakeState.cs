/*
 * Builds the party field for the current party. OnEnter refreshes the windows and cost, clears the
 * field, starts loading character asset bundles and raises the guard collider. OnUpdate waits
 * until loading is done, then builds the field and marks the leader. The guard is lowered on exit,
 * and a load error aborts loading and raises the Error event.
 */
using System.Collections.Generic;
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingMakeState : FsmStateAction
    {
        public override void OnEnter()
        {
            CharactersWindowGroup l_characters_window_group = Singleton<SettingMain>.instance.characters_window_group;
			l_characters_window_group.setCharactersWindow(Singleton<SettingMain>.instance.party_data, true);
            l_characters_window_group.setCost(l_characters_window_group.getCurrentCost(), Singleton<SettingMain>.instance.cost_max);

            // フィールドのクリア
            Singleton<SettingMain>.instance.party_firld.clearField();
            
            // アセットバンドル読み込み.
            this._loadParty(Singleton<SettingMain>.instance.party_data);
			
			Singleton<SettingMain>.instance.guard_collider.SetActive(true);
        }

        public override void OnUpdate()
        {
            if (AssetBundleManager.IsDone)
            {
				Singleton<SettingMain>.instance.party_firld.makeField(Singleton<SettingMain>.instance.party_data);
				Singleton<SettingMain>.instance.party_firld.setLeaderIndex(Singleton<SettingMain>.instance.party_data.leader_index);
                Finish();
            }
        }
		
		public override void OnExit()
		{
			Singleton<SettingMain>.instance.guard_collider.SetActive(false);
		}
		
		
		
		// パーティーをロードする.
        void _loadParty(TournamentPartyData in_party)
        {
			GameData l_game_data = GameSystem.instance.game_data;
			
			// パーティにいるキャラのチャラ.
			List<int>		l_load_chara = new List<int>();
			foreach (long l_card_id in in_party.member)
			{
				// Ids of 0 or below are empty slots and load nothing.
				if (l_card_id <= 0)	continue;
				
				CardData l_card_data = l_game_data.getCard(l_card_id);
				CharacterBase l_character_base = GameSystem.master_storage.getCharacter(l_card_data.base_id);
				// Each character is loaded once even if several members share it; for example, two
				// cards of the same character add one id.
				if (!l_load_chara.Contains(l_character_base.sd_chara_id))
				{
					l_load_chara.Add(l_character_base.sd_chara_id);
				}
			}
			
			Singleton<SettingMain>.instance.assetbundle_controller.refreshAssetBundle(l_load_chara);
            Singleton<SettingMain>.instance.assetbundle_controller.loadAssetBundles(l_load_chara, null, loadCharaError);
        }
		
		private void loadCharaError()
		{
			Debug.Log("loadCharaError");
			
			// On error the bundle manager is aborted and refreshed with an empty list before the
			// Error event is raised.
			AssetBundleManager.Abort();
			
			List<int>		l_load_chara = new List<int>();
			
            Singleton<SettingMain>.instance.assetbundle_controller.refreshAssetBundle(l_load_chara);

            Fsm.Event("Error");
		}
    }
}
