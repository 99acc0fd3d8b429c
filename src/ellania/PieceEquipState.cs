/*
 * Top page state of the battle piece screen. On enter it subscribes to the listener events and the
 * Android back key, resets page history to "Top", clears pending equip changes, builds the equip
 * page and starts the fade and animations. On exit it removes the same handlers, turns lock mode
 * off and re-enables the guard collider. The handlers store the chosen piece in temp_piece_data
 * and fire the Select or Training event, or pick the next scene.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania
{
	namespace BattlePiece
	{
		/// <summary>
		/// 戦闘装備ページ.
		/// </summary>
		[ActionCategory("Party")]
		public class PieceEquipState : FsmStateAction
		{
			public override void OnEnter()
			{
				BattlePieceTop top = BattlePieceMain.instance.battle_piece_top;

				// リスナーの追加
				top.event_lisnener.back 		+= _sceneChange;
				top.event_lisnener.itemlist		+= _pieceChange;
				top.event_lisnener.training		+= _training;
				top.event_lisnener.lockMode		+= _lock;

				// アンドロイドバック
				BattlePieceMain.instance.android_back_key.back	+= _sceneChange;
				
				// ページ遷移の管理　初期化.
				top.undo_manager.reset();
				top.undo_manager.setPageName( "Top" );
				
				// ページ更新
				top.refresh();

				top.piece_equip.create();
				BattlePieceMain.instance.fade_quad.Fadein();
				top.piece_equip.move_animation.play();
                top.animation_title.setPoint(1);
                
                BattlePieceMain.instance.info_slide.setPoint( 1 );
                BattlePieceMain.instance.lock_anim.setPoint(1);
				BattlePieceMain.instance.guard_collider.SetActive( false );

				// ランチャー操作可能
				GameSystem.portal_manager._launcher_ctrl.EnablePanel (true);
			}

			public override void OnExit()
			{				
				// The null check skips cleanup when BattlePieceMain.instance is gone; the launcher
				// panel is disabled in either case.
				if( BattlePieceMain.instance != null ){
					BattlePieceTop top = BattlePieceMain.instance.battle_piece_top;
					
					// リスナーの削除
					top.event_lisnener.back 		-= _sceneChange;
					top.event_lisnener.itemlist		-= _pieceChange;
					top.event_lisnener.training		-= _training;
					top.event_lisnener.lockMode		-= _lock;
					
					// アンドロイドバック
					BattlePieceMain.instance.android_back_key.back	-= _sceneChange;

					// ロック操作をOFFに戻す
					BattlePieceMain.instance.battle_piece_top.piece_equip.changeLockMode( false );

					BattlePieceMain.instance.guard_collider.SetActive( true );
				}
				
				// ランチャー操作不可能
				GameSystem.portal_manager._launcher_ctrl.EnablePanel (false);
			}
			
			private void _sceneChange()
			{
				// Presses made while a fade is running are ignored, so one fade cannot start
				// several scene changes.
				if( !GameSystem.instance.fade.is_fadeing )
				{
					BattlePieceMain.instance.playSe( "cancel" );

					// The exact runtime type of the scene parameter picks the return scene:
					// MapRecoveryData goes to Map, RaidRestorationData to RaidBoss, and
					// BossSystemRecoveryData to BossSystemInfo, each passing the parameter on.
					// Null or any other type goes to Branch without setting a parameter.
					object parameter = GameSystem.scene_manager.current_scene.parameter_;
					if( parameter != null ){
						if( parameter.GetType() == typeof( ellania.Map.MapRecoveryData ) ){
							BattlePieceMain.instance.next_scene_name = "Map";
							GameSystem.scene_manager.setParamater( parameter );
							Fsm.Event ("SceneChange");
							return;
						}
						if( parameter.GetType() == typeof( ellania.RaidBoss.RaidRestorationData ) ){
							BattlePieceMain.instance.next_scene_name = "RaidBoss";
							GameSystem.scene_manager.setParamater( parameter );
							Fsm.Event ("SceneChange");
							return;
						}
						if( parameter.GetType() == typeof( ellania.Boss.BossSystemRecoveryData ) ){
							BattlePieceMain.instance.next_scene_name = "BossSystemInfo";
							GameSystem.scene_manager.setParamater( parameter );
							Fsm.Event ("SceneChange");
							return;
						}
					}

					BattlePieceMain.instance.next_scene_name = "Branch";
					Fsm.Event ("SceneChange");
				}
			}

			private void _lock()
			{
				BattlePieceMain.instance.playSe( "select" );
				BattlePieceMain.instance.battle_piece_top.piece_equip.changeLockMode();
			}

			private void _pieceChange( BattlepieceData in_data )
			{
				if( !GameSystem.instance.fade.is_fadeing )
				{
					BattlePieceTop top = BattlePieceMain.instance.battle_piece_top;
					top.temp_piece_data = in_data;
					// Looks up the equip slot that holds this piece id and stores it for the next
					// state.
					top.equip_change_data.equip_number = top.piece_equip.searchEquipListNumber( top.temp_piece_data.battlepiece_id );
					BattlePieceMain.instance.playSe( "select" );
					Fsm.Event ("Select");
				}
			}

			private void _training( BattlepieceData in_data )
			{
				if( !GameSystem.instance.fade.is_fadeing )
				{
					BattlePieceTop battle_top = BattlePieceMain.instance.battle_piece_top;
					battle_top.temp_piece_data = in_data;;
					BattlePieceMain.instance.playSe( "select" );
					Fsm.Event ("Training");
				}
			}
		}
	}
}
