using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Shop
{    /// <summary>
	/// Shop System - 終了
	/// </summary>
	[ActionCategory("Shop")]
	public class Shop_FSM_End : FsmStateAction
	{
		/// <summary>
		/// 開始初期化
		/// </summary>
		public override void OnEnter ()
		{
			// 受け取ったシーンに遷移。
			GameSystem.scene_manager.setScene(Singleton<ShopMain>.instance.next_scene_name, null);
		}
	}	
}
