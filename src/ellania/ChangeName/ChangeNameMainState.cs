/*
 * Returns the screen to idle: re-enables the Android back key and back button, then enables the
 * send button and colours it white only when the name or profile differs from its last saved
 * value, otherwise disables it and greys it out, and finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.ChangeName {
[ActionCategory("Menu")]
public class ChangeNameMainState : FsmStateAction
{
	private ChangeNameMain			change_name_main_ = null;
	private ChangeNameTop			change_name_top_ = null;
	
	public override void OnEnter()
	{
		change_name_main_ = Singleton<ChangeNameMain>.instance;
		change_name_top_ = change_name_main_.change_name_top;

		change_name_main_.android_back_key.enabled = true;
		change_name_main_.back_button_collider.enabled = true;

		if( isDiff() ) {
			change_name_main_.button_collider.enabled = true;
			change_name_main_.button_sprite.color = Color.white;
		}
		else {
			change_name_main_.button_collider.enabled = false;
			change_name_main_.button_sprite.color = Color.gray;
		}
		Finish();
	}
	
	private bool isDiff()
	{
		//　名前とメッセージのどちらかが違うのか
		if( change_name_top_.save_before_name != change_name_top_.name_data.user_name ||
		    change_name_top_.save_before_profile != change_name_top_.name_data.user_profile) {
			return true;
		}
		else {
			return false;
		}
	}
}
}
