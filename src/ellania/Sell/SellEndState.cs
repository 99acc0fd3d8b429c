/*
 * Leaves the sell screen by loading the scene name and parameter that SellMain stored before the
 * "Back" event was fired.
 */
using HutongGames.PlayMaker;

namespace ellania.Sell
{

[HutongGames.PlayMaker.ActionCategory("Party/Sell")]
public class SellEndState : HutongGames.PlayMaker.FsmStateAction
{
	#region FsmStateActionの実装
	public override void OnEnter() {
		// シーン切り替え
		GameSystem.scene_manager.setScene(Singleton<SellMain>.instance.next_scene_name, Singleton<SellMain>.instance.next_parameter);
	}
	#endregion
}

}
