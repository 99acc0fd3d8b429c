/*
 * On entry, switches to the scene stored in FriendSceneMain, passing the page switch data recorded
 * when a friend button was pressed.
 */
using UnityEngine;
using ellania.Portal;
using HutongGames.PlayMaker;

namespace ellania.Friend
{
	[ActionCategory("Friend")]
	public class FriendSceneFSM_End : FsmStateAction
	{
		//=====================================================================
		// public Method :

		public override void OnEnter()
		{
			GameSystem.scene_manager.setScene( Singleton<FriendSceneMain>.instance.next_scene_name, Singleton<FriendSceneMain>.instance.swich_page );
		}
	}
}
