/*
 * PlayMaker action that shows the character display and reloads the selected character only when
 * the window holds a different card. It finishes once the card art has loaded.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Slot;

namespace ellania.Slot
{
[ActionCategory("Party")]
public class SlotCardLoadState : FsmStateAction
{
	private SlotCharacterWindow slot_window_;
	public override void OnEnter()
	{
		SlotCharaDataDisplay slot_display = Singleton< SlotMain >.instance.slot_data_display;
		slot_window_ = slot_display.slot_character_window;
		slot_display.gameObject.SetActive( true );
		if( slot_window_.instance_id != Singleton< SlotMain >.instance.char_icon.card_entity.base_.card_id ){
			slot_window_.setCharacter( Singleton< SlotMain >.instance.char_icon.card_entity );
		}
		Singleton< SlotMain >.instance.updateUserData();
	}
	
	public override void OnUpdate(){
		// Polled every frame; the loading screen is ended only here.
		if( slot_window_.isLoadCard() ){
			GameSystem.instance.loading.EndLoading();
			Finish();
		}
	}
}
}
