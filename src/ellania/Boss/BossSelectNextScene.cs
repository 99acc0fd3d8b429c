/*
 * On entry, switches to the scene named by scene_name_ and passes the current scene parameter on
 * unchanged.
 */
using HutongGames.PlayMaker;

namespace ellania.Boss
{
	////////////////////////////////
	/// @brief ボスセレクト分け呼び出し
	////////////////////////////////
	[ActionCategory("Boss")]
	public class BossSelectNextScene : FsmStateAction
	{
		public string scene_name_ = string.Empty;

		public override void  OnEnter()
		{
			GameSystem.scene_manager.setScene(scene_name_ , GameSystem.scene_manager.getParameter());
		}
	}

} // namespace
