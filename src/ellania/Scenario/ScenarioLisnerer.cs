/*
 * Relays menu input. scenarioClick hands a clicked item to its own OnClick, and backBotton invokes
 * every handler currently subscribed to backBottonEvent. ItemData and ScenarioMain add and remove
 * those handlers as the menu depth changes.
 */
using UnityEngine;

namespace ellania.Scenario
{
	// scenarioMainクラスのボタンが押されたら呼ばれるイベントリスナークラス。
	// 最初にイベントリスナーを登録して親クラスはobserverパターンで押されたときに子供のクラスが通知を
	// 受けるメソッドが動く感じの処理になっている
	public class ScenarioLisnerer : MonoBehaviour 
	{
	#region handler,event
		public event backBottonClickEventHandler backBottonEvent = () => {};
	#endregion
	#region public method
		
		/// <summary>
		/// アイテムリストがクリックされたら呼ばれる関数
		/// </summary>
		/// <param name="data">Data.</param>
		public void scenarioClick( ItemData item_data )
		{
			item_data.OnClick();
		}
		
		/// <summary>
		/// 戻るボタンを押したときに呼ばれる関数
		/// </summary>
		public void backBotton()
		{
			if ( backBottonEvent != null )
				backBottonEvent();
		}
	#endregion
	}
}
