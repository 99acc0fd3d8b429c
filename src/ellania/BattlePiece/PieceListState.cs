/*
 * Runs the piece list screen. On enter it subscribes to the back, item-list and lock-mode events
 * of BattlePieceTop and to the Android back key, and on exit it unsubscribes from them. Picking a
 * piece writes it into the equip slot chosen earlier (equip_change_data.equip_number). If the
 * piece is already equipped in another slot, the two slots swap. Otherwise it replaces the slot's
 * occupant, unless another slot already holds a piece with the same base_id. The state leaves
 * through the FSM events "BackTop", "Select" or "Error".
 */
using UnityEngine;

namespace ellania.BattlePiece
{
	[HutongGames.PlayMaker.ActionCategory("Party")]
	public class PieceListState : HutongGames.PlayMaker.FsmStateAction 
	{
		public override void OnEnter()
		{
			BattlePieceTop battle_piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
			battle_piece_top.event_lisnener.back += _back;
			battle_piece_top.event_lisnener.itemlist += _pieceChange;
			battle_piece_top.event_lisnener.lockMode += _lock;

			BattlePieceMain battle_price_main = Singleton<BattlePieceMain>.instance;
			battle_price_main.android_back_key.back += _back;

			// The guard collider is off while the list is shown, and OnExit turns it back on.
			Singleton<BattlePieceMain>.instance.guard_collider.SetActive(false);

			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
		}

		public override void OnExit()
		{
			// The unsubscribe and guard steps run only while BattlePieceMain still exists, but the
			// launcher panel is disabled in every case.
			if( Singleton<BattlePieceMain>.instance != null )
			{
				BattlePieceTop battle_piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
				battle_piece_top.event_lisnener.back -= _back;
				battle_piece_top.event_lisnener.itemlist -= _pieceChange;
				battle_piece_top.event_lisnener.lockMode -= _lock;

				Singleton<BattlePieceMain>.instance.guard_collider.SetActive(true);
				Singleton<BattlePieceMain>.instance.android_back_key.back -= _back;
			}

			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
		}

		private void _back()
		{
			// Input is ignored while a screen fade is running.
			if( !GameSystem.instance.fade.is_fadeing )
			{
				Singleton<BattlePieceMain>.instance.playSe( "cancel" );
				Fsm.Event( "BackTop" );
			}
		}

		private void _lock()
		{
			Singleton<BattlePieceMain>.instance.playSe( "select" );
			Singleton<BattlePieceMain>.instance.battle_piece_top.piece_list.changeLockMode();
		}

		private void _pieceChange( BattlepieceData in_data )
		{
			if( !GameSystem.instance.fade.is_fadeing )
			{
				BattlePieceTop battle_piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
				// Keeps the picked piece and records its id as the id to place in the target slot.
				battle_piece_top.temp_piece_data = in_data;
				battle_piece_top.equip_change_data.instance_id = battle_piece_top.temp_piece_data.battlepiece_id;

				// Linear search: when the id is found, array_index is the slot that already holds
				// it.
				bool is_check = false;
				int array_index = 0;
				foreach( var equip in battle_piece_top.equip_list )
				{
					if( equip == battle_piece_top.equip_change_data.instance_id )
					{
						is_check = true;
						break;
					}
					array_index++;
				}

				// Already equipped, so the two slots swap. Example: equip_list [10,20,30], target
				// slot 0, pick 30: it is found at index 2 and the list becomes [30,20,10]. Picking
				// the piece already in the target slot swaps a slot with itself and changes
				// nothing.
				if( is_check )
				{
					long temp_instance_id = battle_piece_top.equip_list[battle_piece_top.equip_change_data.equip_number];
					battle_piece_top.equip_list[battle_piece_top.equip_change_data.equip_number] = battle_piece_top.equip_list[array_index];
					battle_piece_top.equip_list[array_index] = temp_instance_id;
				}
				else
				{
					// The current occupant of the target slot is skipped because it is about to be
					// replaced. Example: slot 0 holds id 10 and slot 1 holds id 20 with base_id 7;
					// picking a piece with base_id 7 for slot 0 raises "Error" and leaves the list
					// unchanged.
					long now_instance_id = battle_piece_top.equip_list[battle_piece_top.equip_change_data.equip_number];
					foreach( var equip in battle_piece_top.equip_list )
					{
						if( now_instance_id != equip && in_data.base_id == battle_piece_top.piece_list.getBattlePieceData( equip ).base_id )
						{
							Singleton<BattlePieceMain>.instance.playSe( "select" );
							Fsm.Event( "Error" );
							return ;
						}
					}
					battle_piece_top.equip_list[battle_piece_top.equip_change_data.equip_number] = battle_piece_top.equip_change_data.instance_id;
				}

				Singleton<BattlePieceMain>.instance.playSe( "dicide" );
				Fsm.Event( "Select" );
			}
		}
	}

}  // namespace ellania.BattlePiece
