/*
 * Prepares the option screen: it fades in over half a second, drops guard_collider, initializes
 * OptionMain and finishes at once. Leaving the state calls OptionMain.release().
 */
using UnityEngine;

namespace ellania.Option
{
	/**
	 *	オプションメインステート
	 */
	[HutongGames.PlayMaker.ActionCategory("Menu")]
	public class OptionMainState : HutongGames.PlayMaker.FsmStateAction
	{
		/**
		 *  コンストラクタ
		 */
		public OptionMainState() { }

		/**
		 *	開始
		 */
		public override void OnEnter()
		{
			Singleton<OptionMain>.instance.fade_quad.Fadein(0.5f);

			Singleton<OptionMain>.instance.guard_collider.SetActive(false);

			Singleton<OptionMain>.instance.initialization();

			Finish();
		}

		/**
		 * 終了
		 */
		public override void OnExit()
		{
			Singleton<OptionMain>.instance.release();
		}
	}
}
