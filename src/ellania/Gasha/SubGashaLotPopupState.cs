/*
 * PlayMaker action that opens a yes/no popup for a Gasha lot draw and turns the answer into FSM
 * events. OnEnter picks the popup type from gasha_any, fills the item icon from the pack's g1 or
 * g2 fields according to getLotGNo, and opens the window with No and Yes handlers. Outside the
 * tutorial, the Android back key is hooked in OnEnter and unhooked in OnExit under the same check,
 * and it behaves like No.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Gasha
{
	[HutongGames.PlayMaker.ActionCategory("Gasha")]
	public class SubGashaLotPopupState : HutongGames.PlayMaker.FsmStateAction
	{
		/// <summary>
		/// Public, so it shows in the PlayMaker inspector, but OnEnter always overwrites it.
		/// </summary>
		public GashaPopup.Type popup_type_;
		
		public override void OnEnter()
		{
			if(Singleton<GashaMain>.instance.gasha_any)
				popup_type_ = GashaPopup.Type.LotAny;
			else
				popup_type_ = GashaPopup.Type.Lot;
			
			GachaPack gasha_pack = Singleton<GashaMain>.instance.gacha_pack;
			int lot_no = Singleton<GashaMain>.instance.getLotGNo(gasha_pack);
			// A lot number of 1 uses the g1 type and ticket. Any other value uses g2.
			int lot_type = GashaUtility.convertPointToPrizeType(lot_no == 1 ? gasha_pack.g1_type : gasha_pack.g2_type);
			int lot_ticket = lot_no == 1 ? gasha_pack.g1_ticket_id : gasha_pack.g2_ticket_id;
			int item_num = Singleton<GashaMain>.instance.getPossessionItemNum(gasha_pack);
			Singleton<GashaMain>.instance.gasha_popup_window.setItemIcon(lot_type, lot_ticket, item_num);
			
			string message = Singleton<GashaMain>.instance.popup.getMessage(popup_type_);
			// Buttons are added as NO first, then YES.
			List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons = new List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			buttons.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, _noCallback));
			buttons.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES, _yesCallback));
			Singleton<GashaMain>.instance.gasha_popup_window.Open(message, buttons);
			
			if(!Tutorial.TutorialController.isTutorial(Tutorial.TutorialController.sequential_id))
				Singleton<GashaMain>.instance.android_back_key.back += _pushAndroidBack;
		}
		
		public override void OnExit()
		{
			if(!Tutorial.TutorialController.isTutorial(Tutorial.TutorialController.sequential_id))
				Singleton<GashaMain>.instance.android_back_key.back -= _pushAndroidBack;
		}
		
		private void _yesCallback(tk2dButton in_source)
		{
			// Sends the FSM event before playing the sound.
			Fsm.Event("Yes");
			Singleton<GashaMain>.instance.playSe("dicide");
		}
		
		private void _noCallback(tk2dButton in_source)
		{
			Fsm.Event("No");
			Singleton<GashaMain>.instance.playSe("cancel");
		}
		
		private void _pushAndroidBack()
		{
			// The back key bypasses the popup buttons, so the window is closed here before the
			// shared No path runs.
			Singleton<GashaMain>.instance.gasha_popup_window.Close();
			_noCallback(null);
		}
	}
}
