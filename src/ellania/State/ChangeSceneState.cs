/*
 * A PlayMaker action that, on entering its state, asks the scene manager to switch to scene_name_
 * and passes scene_param_ along.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.State
{
/*! シーン遷移用ステート. */
[ActionCategory("ellania")]
public class ChangeSceneState : FsmStateAction
{
	public object	scene_param_;
	public string   scene_name_ = string.Empty;	// 遷移先シーン名.
	
	/// <summary>
	/// 開始時のイベント
	/// </summary>
	public override void OnEnter()
	{
		GameSystem.scene_manager.setScene( scene_name_, scene_param_ );
	}
}

}
