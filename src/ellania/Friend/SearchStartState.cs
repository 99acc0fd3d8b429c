/*
 * Shows the player's own friend code on the search screen. On entry it reads the code from the
 * user data, converts it to text of at most 9 characters, writes it to userid_text and finishes at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;

namespace ellania.Friend
{
	[ActionCategory("Friend")]
	public class SearchStartState : FsmStateAction
	{
		public int friend_code_ = 0;

		private SearchSceneMain search_main_instance_ = null;
		private string user_friend_code_ = string.Empty;

		public override void OnEnter()
		{
			UserData user_data = GameSystem.instance.game_data.user_data;
			search_main_instance_ = Singleton<SearchSceneMain>.instance;

			friend_code_ = user_data.friend_code;
			user_friend_code_ = friend_code_.ToString();
			user_friend_code_ = _clipString( user_friend_code_, 9 );
			search_main_instance_.userid_text.text = user_friend_code_.ToString();

			// ステート終了処理:
			Finish();
		}

		//=====================================================================
		//private function :
		private string _clipString( string in_str, int in_max )
		{
			// With a limit of 9, 1234567890 becomes "123456789". A minus sign counts toward the
			// limit.
			if( in_max < in_str.Length )
			{
				return in_str.Substring( 0, in_max );
			}
			return in_str;
		}
	}
}
