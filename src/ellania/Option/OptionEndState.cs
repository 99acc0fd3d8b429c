/*
 * Saves PlayerPrefs to storage before OptionMain changes scene, so local settings persist across
 * the switch.
 */
using UnityEngine;

namespace ellania.Option
{
	/**
	 *	オプション情報を終了させるステート
	 */
	[HutongGames.PlayMaker.ActionCategory("Menu")]
	public class OptionEndState : HutongGames.PlayMaker.FsmStateAction
	{
		/**
		 *  コンストラクタ
		 */
		public OptionEndState() { }

		/**
		 *	開始
		 */
		public override void OnEnter()
		{
			PlayerPrefs.Save();

			Singleton<OptionMain>.instance.setScene();
		}

	}
}
