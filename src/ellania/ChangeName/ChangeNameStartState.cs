/*
 * Loads the current user name and message into the screen and into the saved baselines, breaking
 * the message after 12 characters for display, then enables the launcher panel and finishes.
 */
using HutongGames.PlayMaker;

namespace ellania.ChangeName {
[ActionCategory("Menu")]
public class ChangeNameStartState : FsmStateAction
{
	public override void OnEnter()
	{
		ChangeNameTop		name_top = Singleton<ChangeNameMain>.instance.change_name_top;
		
		UserData	user_data = GameSystem.instance.game_data.user_data;

		//　現在のuser情報を反映しておく
		name_top.save_before_name = user_data.name;
		name_top.setName(user_data.name);
		
		string user_profile = user_data.message;
		if( 12 < user_profile.Length ) {
			user_profile = user_profile.Insert( 12, "\n" );
		}
		name_top.save_before_profile = user_profile;
		name_top.setProfile(user_profile);

		GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
		
		Finish();
	}
}
}
