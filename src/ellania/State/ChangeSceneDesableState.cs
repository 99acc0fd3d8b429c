/*
 * Before handing off to the base scene change, it disables the portal launcher panel and, when one
 * is assigned, the Android back-key component.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.State
{
/*! シーン遷移用ステート(ポータル無効化). */
[ActionCategory("ellania")]
public class ChangeSceneDesableState : ChangeSceneState
{
	public AndroidBackKey	android_back_key_;

	/// <summary>
	/// 開始時のイベント
	/// </summary>
	public override void OnEnter()
	{
		//! ポータルのボタンを無効にします
		GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
		
		if( android_back_key_ != null ) {
			android_back_key_.enabled = false;
		}

		base.OnEnter();
	}
}

}
