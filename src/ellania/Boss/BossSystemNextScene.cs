/*
 * On entry, changes to the scene named in scene_name_ and hands over the current scene parameter
 * unchanged.
 */
using HutongGames.PlayMaker;

namespace ellania.Boss
{
	////////////////////////////////
	/// @brief ボスセレクト分け呼び出し
	////////////////////////////////
	[ActionCategory("Boss")]
	public class BossSystemNextScene : FsmStateAction
	{
		public string scene_name_ = string.Empty;

		public override void  OnEnter()
		{
			GameSystem.scene_manager.setScene(scene_name_ , GameSystem.scene_manager.getParameter());
		}
	}

} // namespace
