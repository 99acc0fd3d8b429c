/*
 * Leaves the settings scene. A nonempty next_scene_name, such as one stored by a launcher or
 * header button, switches to that scene with next_parameter; otherwise the scene manager's
 * nextScene is used.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingEndState : FsmStateAction
	{
		public override void OnEnter()
		{
			// 次のシーンのチェック.
			if( Singleton<SettingMain>.instance.next_scene_name.Length > 0 ) {
				GameSystem.scene_manager.setScene( Singleton<SettingMain>.instance.next_scene_name,
				                                  Singleton<SettingMain>.instance.next_parameter );
			} else {
				GameSystem.scene_manager.nextScene();
			}
		}
	}
}
