/*
 * On entering its state, unloads the "adv" asset bundle, stops the background music and disposes
 * the background field, in that order.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Adventure
{
	/// <summary>
	/// シナリオでのドラマ再生終了時のリソースへの依存している処理をここで殺す
	/// </summary>
	[ActionCategory("Menu/Scenario")]
	public class ScenarioAdvRelease : FsmStateAction
	{
		public AdventureCameraField adv_file_ = null;

		public AdventureBackGroundField back_ground_field_ = null;

		public override void OnEnter()
		{
			// デストロイを行う前にunload
			AssetBundleManager.Unload("adv");

			GameSystem.instance.audio_system.StopBgm();

			back_ground_field_.Dispose();
		}
	}
}
