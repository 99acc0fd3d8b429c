/*
 * Wraps a card for the sell screen's ability list, adding the selection flag, the equipped flag
 * and the target object that SellMain sets; the constructor computes the inherited status from the
 * card.
 */
using UnityEngine;

/// <summary>
/// ソート用のエンティティ
/// </summary>
namespace ellania.Sell {
public class SellCardEntity : CardEntity
{

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SellCardEntity(CardData in_data) {
		this.base_ = in_data;
		this._calcStatus();
	}

	#region プロパティ

	/// <summary>
	/// 選択されているか
	/// </summary>
	public bool is_select {
		get { return this.is_select_; }
		set { this.is_select_ = value; }
	}
	
	// 装備中かどうか
	public bool is_equip {
		get { return this.is_equip_; }
		set { this.is_equip_ = value; }
	}

	public GameObject send_object {
		get { return this.send_object_; }
		set { this.send_object_ = value; }
	}

	#endregion

	#region プライベート
	private bool is_select_;
	private bool is_equip_;
	private GameObject send_object_;
	#endregion
}

}
