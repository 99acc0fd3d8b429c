/*
 * Popup shown after a sale. It shows the gold gained and, only when some was gained, the ring
 * amount, and it lays out one button for each callback passed in.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Sell
{

// 売却完了用PopupWindow
public class SellSoldPopupWindow : PopupWindow
{
	[SerializeField]
	// 獲得ゴールド数
	private TextMesh gren_num_;
	// 獲得プラチナ数
	[SerializeField]
	private TextMesh ring_num_;
	// プラチナTextMesh
	[SerializeField]
	private GameObject ring_textmesh_;
	// メッセージ表示位置
	[SerializeField]
	private Transform message_root_;

	public void open(int in_sell, int in_ring, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> list) {
		this.open(in_sell, in_ring, string.Empty, list);
	}

	public void open(int in_sell, int in_ring, string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> list) {
		this.Open(in_message, list);
		// 売却したゴールド
		this.gren_num_.text = in_sell.ToString();

		// 売却したプラチナがある場合は、プラチナを表示する
		if (in_ring > 0) {
			// When the ring amount is positive the ring text is shown and the message root sits at
			// its origin. For zero or less, the ring text is hidden and the message root moves
			// down 19 units.
			this.ring_num_.gameObject.SetActive(true);
			this.ring_num_.text = in_ring.ToString();
			this.ring_textmesh_.SetActive(true);
			this.message_root_.localPosition = Vector3.zero;
		} else {
			this.ring_num_.gameObject.SetActive(false);
			this.ring_textmesh_.SetActive(false);
			this.message_root_.localPosition = new Vector3(0f, -19f, 0f);
		}
	}
		
	// ウィンドウの設定
	protected override void setWindow(string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback) {
		this.callback_list_ = in_callback;
		
		// 登録ボタンの数だけButtonを作成する
		// 登録した順にButtonを表示する
		// コールバックを登録	
		int index = 0;
		// Buttons are set up one per callback pair in list order, each getting its own handler and
		// then pushCallback. button_list_ must hold at least as many buttons as there are pairs,
		// or the index runs past its end.
		foreach(var pair in this.callback_list_) {
			this.button_list_[index].gameObject.SetActive(true);
			this.button_list_[index].ButtonPressedEvent += pair.Value;
			this.button_list_[index].ButtonPressedEvent += this.pushCallback;
			
			index ++;
		}
	}
}
}
