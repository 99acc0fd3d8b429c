/*
 * Drives a drag-and-drop swap of two characters on the party field. On entry it caches the ghost
 * character held by PartyField, its transform and the field camera, and hides the launcher. While
 * the button or touch is held, the ghost follows the pointer. On release it picks the nearest slot
 * and swaps the visuals, ids and leader flags with the selected character. It then rewrites the
 * main party's member list and refreshes the windows and cost.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingCharacterChangeState : FsmStateAction
	{
		GameObject		select_ghost_character_;
		Transform		ghost_transform_;
		Camera			field_camera_;

		public override void OnEnter()
		{
			select_ghost_character_ = Singleton<SettingMain>.instance.party_firld.select_ghost_character;
			ghost_transform_ = select_ghost_character_.transform;
			field_camera_ = Singleton<SettingMain>.instance.party_firld.field_camera;
			Singleton<SettingMain>.instance.enableLauncher(false);
		}

		public override void OnUpdate()
		{
			if( Input.GetMouseButton( 0 ) ) {

				// ドラッグ処理.

				if( ! select_ghost_character_.activeSelf ) {
					select_ghost_character_.SetActive( true );
				}

				// The depth is the ghost's z distance from the camera, so the point lands on the
				// ghost's own plane; the ghost is then placed 40 units below the pointer with its
				// z unchanged.
				Vector3 pos = field_camera_.ScreenToWorldPoint(
					new Vector3( Input.mousePosition.x, Input.mousePosition.y,
					ghost_transform_.position.z - field_camera_.transform.position.z )
					);
				ghost_transform_.position = new Vector3( pos.x, pos.y - 40, ghost_transform_.position.z );

			} else {

				// 指を話した時の判定.
				
				// リリースポイントの解除.
				Singleton<SettingMain>.instance.party_firld.select_sprite.color = Color.white;
				
				// A release with no slot in range leaves the party unchanged but still ends the
				// action.
				GameObject target = _getTarget( ghost_transform_.position );
				if( target != null ) {
					_swap( Singleton<SettingMain>.instance.party_firld.select_character, target );
				}
				Finish();
			}
		}

		public override void OnExit()
		{
			// OnExit runs after every release, so the ghost is destroyed and the button events
			// restored whether or not a swap happened.
			Singleton<SettingMain>.instance.party_firld.setButtonEvent( true );
			Object.Destroy( select_ghost_character_ );
			Singleton<SettingMain>.instance.party_firld.select_ghost_character = null;
			
			Singleton<SettingMain>.instance.enableLauncher(true);
			
		}

		/// <summary>
		/// ドロップした位置から場所を算出.
		/// </summary>
		GameObject _getTarget( Vector3 in_release_point )
		{
			List<GameObject> list = Singleton<SettingMain>.instance.party_firld.characters_list;
			
			GameObject target = null;
			// This is the pickup radius: only objects closer than 256 units qualify, so a release
			// 300 units from every slot returns null.
			float distance = 256.0f;
			
			foreach( GameObject obj in list ) {
				
				// Slots without a child named root are skipped, since _swap reparents that child.
				Transform root_transform = obj.transform.FindChild( "root" );
				if( root_transform == null ) continue;

				float new_distance = Vector3.Distance( in_release_point, obj.transform.position );
				if( new_distance < distance ) {
					target = obj;
					distance = new_distance;
				}
			}
			
			return target;
		}

		/// <summary>
		/// 左のモノと右のモノを入れ替え.
		/// </summary>
		void _swap( GameObject l_base, GameObject l_target )
		{
			Transform base_transform = l_base.transform.FindChild( "root" ).transform;
			Transform target_transform = l_target.transform.FindChild( "root" ).transform;
			
			// Reparenting and zeroing localPosition moves each visual into the other slot, so the
			// slot objects stay in place while their contents trade.
			base_transform.parent = l_target.transform;
			target_transform.parent = l_base.transform;
			
			base_transform.localPosition = new Vector3( 0, 0, 0 );
			target_transform.localPosition = new Vector3( 0, 0, 0 );

			FieldCharacter base_chara = l_base.GetComponent<FieldCharacter>();
			FieldCharacter target_chara = l_target.GetComponent<FieldCharacter>();

			long base_instance_id = base_chara.instance_id;
			long target_instance_id = target_chara.instance_id;
			
			// ID入れ替え. リーダー設定.
			base_chara.setInstanceId( target_instance_id );
			target_chara.setInstanceId( base_instance_id );
			
			bool base_leader_state = base_chara.leader_flag;
			bool target_leader_state = target_chara.leader_flag;
			
			base_chara.leader_flag = target_leader_state;
			target_chara.leader_flag = base_leader_state;
			
			// The flags were read before the exchange, so the id that held leadership is set as
			// leader again and the leader follows the card, not the slot.
			if( base_leader_state ) {
				Singleton<SettingMain>.instance.party_firld.setLeaderInstance( base_instance_id );
			}
			if( target_leader_state ) {
				Singleton<SettingMain>.instance.party_firld.setLeaderInstance( target_instance_id );
			}

			// パーティの更新.
			List<GameObject> list = Singleton<SettingMain>.instance.party_firld.characters_list;

			// Slot order maps straight to member index, so slot i writes member[i] of the main
			// party.
			for( int i = 0; i < list.Count; i ++ ) {
				FieldCharacter chara = list[ i ].GetComponent<FieldCharacter>();
				Singleton<SettingMain>.instance.party_data[ Singleton<SettingMain>.instance.main_party_index ].member[ i ] = chara.instance_id;
			}
			
			CharactersWindowGroup window_group = Singleton<SettingMain>.instance.characters_window_group;
			
			window_group.setCharactersWindow( Singleton<SettingMain>.instance.party_data[ Singleton<SettingMain>.instance.main_party_index ] );
			// 現在のコストの取得.
			window_group.setCost( window_group.getCurrentCost(), Singleton<SettingMain>.instance.cost_max );
			Singleton<SettingMain>.instance.playSe( "select" );

		}
	}
}
