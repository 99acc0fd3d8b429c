/*
 * PlayMaker action that refreshes ring and ticket counts, enables the launcher panel and turns the
 * Android back key into a "Back" event while the state lasts.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Slot;

namespace ellania.Slot
{
[ActionCategory("Party")]
public class SlotCharaSlotConfirmState : FsmStateAction {
		
	public override void OnEnter(){
		Singleton<SlotMain>.instance.updateUserData();
		// OnExit removes this handler, so re-entering the state never stacks a second one.
		Singleton< SlotMain >.instance.android_back_key.back += _pushAndroidBack;
		GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
		Finish();
	}
	public override void OnExit(){
		Singleton< SlotMain >.instance.android_back_key.back -= _pushAndroidBack;
		GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
	}
	
	private void _pushAndroidBack(){
		SlotMain slot_main = Singleton< SlotMain>.instance;
		slot_main.playSe( "cancel" );
		Fsm.Event( "Back" );
	}
}
}
