/*
 * Sends the edited name and profile to the server on entry and, on success, writes the name and
 * message returned by the server back into ChangeNameTop and the shared UserData before finishing.
 * The request itself runs through the ConnectionLauncherDesableState base, which calls
 * _requestSuccess or _requestFailure with the response.
 */
using HutongGames.PlayMaker;

namespace ellania.ChangeName {
[ActionCategory("Menu")]
public class ChangeNameConnectState : ellania.State.ConnectionLauncherDesableState {
	private ChangeNameMain			change_name_main_ = null;

	public override void OnEnter()
	{
		change_name_main_ = Singleton<ChangeNameMain>.instance;

		//-------------------Http-------------
		//　変更を通知する
		string user_name = change_name_main_.change_name_top.name_data.user_name;
		string user_profile = change_name_main_.change_name_top.name_data.user_profile;
		// The profile is displayed with a line break after 12 characters, so any breaks are
		// removed before sending.
		if( user_profile.IndexOf("\n") >= 0 ) {
			user_profile = user_profile.Replace( "\n", string.Empty );
		}

		_request(UserRenameRequest.Create(user_name, user_profile));
	}
	
	protected override void _requestSuccess( ServerWebResponse in_response )
	{
		//　変更を確認する
		UserRenameResponse user_rename = in_response as UserRenameResponse;

		//　名前とメッセージを更新する(名前)
		ChangeNameTop	name_top = change_name_main_.change_name_top;
		// Setting the save_before values to the returned text makes ChangeNameMainState see no
		// pending change afterwards.
		name_top.name_data.user_name = user_rename.name;
		name_top.save_before_name = user_rename.name;
		name_top.setName( user_rename.name );

		string user_profile = user_rename.message;
		// Restores the display break: a 20-character message becomes 12 characters, a newline,
		// then 8, while UserData keeps the message without it.
		if( 12 < user_profile.Length ) {
			user_profile = user_profile.Insert( 12, "\n" );
		}
		name_top.name_data.user_profile = user_profile;
		name_top.save_before_profile = user_profile;
		name_top.setProfile( user_profile );

		//　gameDataの更新
		UserData	user_data = GameSystem.instance.game_data.user_data;
		user_data.name 		= user_rename.name;
		user_data.message	= user_rename.message;

		//　FSM
		Finish();
	}
	protected override void _requestFailure( ServerWebResponse in_response )
	{
		change_name_main_.android_back_key.enabled = false;
		base._requestFailure( in_response );
	}
}
}
