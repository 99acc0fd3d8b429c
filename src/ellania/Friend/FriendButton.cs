/*
 * Forwards a press to FriendButtonMain, passing the scene name and list type that
 * FriendButtonMain.Start assigned to this button.
 */
using UnityEngine;
using ellania.Portal;

namespace ellania.Friend
{
	public class FriendButton : EnableButton
	{
		private FriendButtonMain owner_;
		private ListType list_type_;
		private string next_scene_name_ = string.Empty;

		public string next_scene_name{ set{ next_scene_name_ = value; } }
		public FriendButtonMain owner{ set{ owner_ = value; } }
		public ListType list_type{ set{ list_type_ = value; } }
		//押されたら!
		public void _push()
		{
			owner_.pushFreindButton( next_scene_name_, list_type_ );
		}
	}
}
