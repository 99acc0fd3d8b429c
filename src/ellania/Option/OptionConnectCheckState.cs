/*
 * Decides whether changed options must go to the server: it disables the launcher panel, refreshes
 * option_set, then fires "Connect" if either option group reports a difference, otherwise
 * finishes.
 */
using UnityEngine;

namespace ellania.Option
{
	/**
	 *	設定の接続チェックステート
	 */
	[HutongGames.PlayMaker.ActionCategory("Menu")]
	public class OptionConnectCheckState : HutongGames.PlayMaker.FsmStateAction
	{
		/**
		 *  コンストラクタ
		 */
		public OptionConnectCheckState() {}


		/**
		 *	開始
		 */
		public override void OnEnter()
		{
			var option_main = Singleton<OptionMain>.instance;

			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);

				option_main.option_set.setOptionDataUpdate();

				// If option_setting.calcDiff() returns true, option_set.calcDiff() is not called,
				// because || short-circuits.
				if( option_main.option_setting.calcDiff() || option_main.option_set.calcDiff() )
				{
					option_main.option_setting.setOptionDataUpdate();

					Debug.Log("Connect");
					Fsm.Event("Connect");
				}
				else
				{
					Debug.Log("No Diff");

					Finish();
				}
		}

	}
}
