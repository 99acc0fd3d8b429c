/*
 * Builds the party field for the main party. On entry it refreshes the character windows and cost,
 * clears the field, raises the guard collider and starts loading the party's character asset
 * bundles. Each frame it waits for the loads to finish, then makes the field, sets the leader and
 * finishes. Exit lowers the guard.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingMakeState : FsmStateAction
	{
		//
		// Public functions..
		//

		public override void OnEnter()
		{
			CharactersWindowGroup window_group = Singleton<SettingMain>.instance.characters_window_group;
			
			// キャラウィンドウ操作.
			window_group.setCharactersWindow( Singleton<SettingMain>.instance.party_data[ Singleton<SettingMain>.instance.main_party_index ] );

			// 現在のコストの取得.
			window_group.setCost( window_group.getCurrentCost(), Singleton<SettingMain>.instance.cost_max );
			
			// フィールド削除.
			Singleton<SettingMain>.instance.party_firld.clearField();

			// フィールド作成.
			_loadParty(Singleton<SettingMain>.instance.party_data[ Singleton<SettingMain>.instance.main_party_index ]);
			
			Singleton<SettingMain>.instance.guard_collider.SetActive( true );
		}

		public override void OnUpdate()
		{
			// Polled every frame until the loads are done; a load error goes instead to
			// loadCharaError, which sends Error.
			if( AssetBundleManager.IsDone ) {
				Singleton<SettingMain>.instance.party_firld.makeField( Singleton<SettingMain>.instance.party_data[ Singleton<SettingMain>.instance.main_party_index ] );
				Singleton<SettingMain>.instance.party_firld.setLeaderIndex( Singleton<SettingMain>.instance.party_data[ Singleton<SettingMain>.instance.main_party_index ].leader_index );
				Finish();
			}
		}
		
		public override void OnExit()
		{
			Singleton<SettingMain>.instance.guard_collider.SetActive( false );
		}
		
		
		
		//
		// Private Functions.
		//
		
		private void _loadParty( PartyData in_party )
		{
			GameData data = GameSystem.instance.game_data;
			
			// Collects each distinct sd_chara_id once and skips empty slots with ids of 0 or
			// below; two cards sharing one sd id plus one other card give a two-entry list.
			List<int> sd_id_list = new List<int>();
			foreach( long instance_id in in_party.member )
			{
				if( instance_id <= 0 ) continue;
				
				CardData card_data = data.getCard( instance_id );
				
				CharacterBase base_ = GameSystem.master_storage.getCharacter( card_data.base_id );
				
				if( ! sd_id_list.Contains(base_.sd_chara_id) )
				{
					sd_id_list.Add( base_.sd_chara_id );
				}
				
			}
			
			Singleton<SettingMain>.instance.assetbundle_controller.refreshAssetBundle( sd_id_list );
			Singleton<SettingMain>.instance.assetbundle_controller.loadAssetBundles( sd_id_list, null, loadCharaError );
		}
		
		private void loadCharaError()
		{
			Debug.Log( "loadCharaError" );
			
			AssetBundleManager.Abort();
			// After the loads are aborted, refreshAssetBundle is called with an empty id list, and
			// then Error is sent to the FSM.
			List<int> sd_id_list = new List<int>();
			Singleton<SettingMain>.instance.assetbundle_controller.refreshAssetBundle( sd_id_list );
			
			Fsm.Event( "Error" );
		}

	}
}
