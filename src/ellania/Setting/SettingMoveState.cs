/*
 * Slides the move objects in or out, as is_move_in says, and finishes once the first object's
 * slide has ended or that object is inactive.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingMoveState : FsmStateAction
	{
		public bool is_move_in = true;

		public override void OnEnter()
		{
			foreach( TranslationAnimation anim in Singleton<SettingMain>.instance.move_object_list ) {
				if( is_move_in ) {
					anim.play();
				} else {
					anim.reverse();
				}
			}

			// 戻るボタンを設定.
			if( ! Singleton<SettingMain>.instance.is_from_menu ) {
				Singleton<SettingMain>.instance.back_button_anim.setPoint( 0 );
			}
		}
		
		public override void OnUpdate()
		{
			// Moveオブジェクトのスライドアニメが終わっているか調べる.
			if( Singleton<SettingMain>.instance.move_object_list[ 0 ].isEnd()
			   || ! Singleton<SettingMain>.instance.move_object_list[ 0 ].gameObject.activeInHierarchy ) {
				if( ! Singleton<SettingMain>.instance.is_from_menu ) {
					Singleton<SettingMain>.instance.changeBackButton( ! is_move_in );

					// 戻るボタン位置.
					Singleton<SettingMain>.instance.back_button_anim.setPoint( 1 );
				}
				
				Finish();
			}
		}
	}
}
