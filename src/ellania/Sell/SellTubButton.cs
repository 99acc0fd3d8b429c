/*
 * When pressed, sends its serialized sell type to SellMain's _pushTab by message name; the
 * property can only set that type.
 */
using UnityEngine;

namespace ellania.Sell
{

// 売却一覧のタブボタンプロパティ
public class SellTubButton : MonoBehaviour
{

	#region プロパティ
	public sellType sell_type {
		set { this.sell_type_ = value; }
	}
	#endregion
	
	#region プライベートメソッド
	// 押された時の処理
	private void _push() {
		Singleton<SellMain>.instance.SendMessage("_pushTab", this.sell_type_);
	}
	#endregion
	
	#region プライベート
	[SerializeField]
	private sellType sell_type_;
	#endregion
}

}
