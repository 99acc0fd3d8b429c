/*
 * Checks whether the trained piece has reached its master max level. If it has not, the state
 * finishes at once. If it has, the state opens a popup; the OK button or the Android back key sets
 * the "BackTop" event, which OnUpdate fires once the popup window is inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania
{
	namespace BattlePiece
	{
		/// <summary>
		/// 強化ページ用レベルMAXチェック.
		/// </summary>
		[ActionCategory("Party")]
		public class PieceLevelMaxCheckState : FsmStateAction
		{
			private string event_name_ = string.Empty;
			public override void OnEnter()
			{
				BattlePieceTop battle_top = BattlePieceMain.instance.battle_piece_top;
				long instance_id = battle_top.training_piece_data.instance_id;
				// Reads the instance id that BattlePieceTraining._setBasePiece stored.
				BattlepieceData check_data = battle_top.getBattlePiece( instance_id );
				BattlepieceBase base_data = GameSystem.master_storage.getBattlepiece( check_data.base_id );
				if( check_data.level >= base_data.max_level )
				{
					string messege = "<size=30>Lvが最大になりました</size>";
					List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
					button_list.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _okCallback) );
					GameSystem.instance.popup_window.Open(messege, button_list);

					BattlePieceMain.instance.android_back_key.back += _androidBackButton;
				} else {
					Finish ();
				}
			}
			
			public override void OnUpdate ()
			{
				if( !GameSystem.instance.popup_window.gameObject.activeSelf )
				{
					Fsm.Event( event_name_ );
				}
			}
			
			private void _okCallback( tk2dButton in_source)
			{
				// The back handler is removed first, so it cannot run again after the popup has
				// been answered.
				BattlePieceMain.instance.android_back_key.back -= _androidBackButton;
				BattlePieceMain.instance.playSe("select");
				event_name_ = "BackTop";
			}
			
			private void _androidBackButton()
			{
				// The back key closes the popup itself, then reuses the OK path with a null
				// source.
				GameSystem.instance.popup_window.Close();
				_okCallback( null );
			}
		}
	}
}
