/*
 * Runs numeric keyboard entry for the search ID. On entry it hides the ID display, disables the
 * back button, raises the guard collider, and opens a number-pad keyboard prefilled with the
 * current input. OnUpdate polls the keyboard each frame until it is done, canceled or closed, then
 * stores the result and finishes. OnExit shows the ID display and enables the search button only
 * when an ID was entered.
 */
namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class SearchIDInput :  HutongGames.PlayMaker.FsmStateAction
		{
			SearchSceneMain search_main_instance_;

			UnityEngine.TouchScreenKeyboard keyboard_;

			SearchIDTop search_id_top_;

			/// <summary>
			/// Entered IDs are cut to at most this many characters.
			/// </summary>
			private int search_id_length_ = 9;
			
			public SearchIDInput(){}

			public override void OnEnter()
			{
				search_main_instance_ = Singleton<SearchSceneMain>.instance;
				search_main_instance_.back_button_collider.enabled = false;
				search_main_instance_.input_search_id.SetActive( false );
				search_main_instance_.inputId_sprite.SetActive( true );

				search_id_top_ = search_main_instance_.search_id_top; 

				string text_ = string.Empty;
				text_ = search_id_top_.input_id.input_search_id_.ToString();
				search_main_instance_.guard_collider.SetActive( true );

				keyboard_ = UnityEngine.TouchScreenKeyboard.Open( text_
				                                                 , UnityEngine.TouchScreenKeyboardType.NumberPad  
				                                                 );
			}

			public override void OnUpdate()
			{
				// Checked before cancel, so a confirmed entry is stored and the method returns
				// before the cancel branch can overwrite it.
				if( keyboard_.done )
				{
					string str_ = string.Empty;

					if( !string.IsNullOrEmpty( keyboard_.text ) )
					{
						str_ = _clipString( keyboard_.text, search_id_length_ );
						search_id_top_.setSearchID( str_ );
					}
					else
					{
						// An empty confirmed entry keeps the previous search_id instead of
						// clearing it.
						search_id_top_.setSearchID( search_id_top_.search_id.ToString() );	
					}
					search_main_instance_.back_button_collider.enabled = true;
					base.Finish();
					return ;
				}

				// Cancel or a keyboard closed without confirming also restores the previous
				// search_id.
				if( keyboard_.wasCanceled || !keyboard_.active )
				{
					search_id_top_.setSearchID( search_id_top_.search_id.ToString() );
					search_main_instance_.back_button_collider.enabled = true;
					base.Finish();
				}
			}

			public override void OnExit()
			{
				string id = search_id_top_.input_id.input_search_id_.ToString();
				// The search button turns white and becomes clickable only when some ID text
				// exists.
				if( !string.IsNullOrEmpty( id ) )
				{
					search_main_instance_.inputId_sprite.SetActive( false );
					search_main_instance_.input_search_id.SetActive( true );
					search_main_instance_.search_button_collider.enabled = true;
					search_main_instance_.search_button.color = UnityEngine.Color.white;
				}
				// Dropped on every exit, so the screen is never left blocked.
				search_main_instance_.guard_collider.SetActive( false );
			}

			/// <summary>
			/// Returns the first in_max characters when the string is longer. For example,
			/// "1234567890" with in_max 9 gives "123456789"; "12345" is returned unchanged.
			/// </summary>
			private string _clipString( string in_str, int in_max )
			{
				if( in_max < in_str.Length )
				{
					return in_str.Substring( 0, in_max );
				}
				return in_str;
			}
		}
	}
}
