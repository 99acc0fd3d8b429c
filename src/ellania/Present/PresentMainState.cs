/*
 * Runs the interactive present list. On entry it enables input, clears the selection and
 * subscribes back and receive handlers on PresentMain, and on exit it removes them again. Each
 * receive handler sets a receipt type, fills select_list and finishes the state, while back raises
 * the Back event instead.
 */
using UnityEngine;
using ellania.Present;
using System.Collections.Generic;

namespace ellania.Present
{
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentMainState : HutongGames.PlayMaker.FsmStateAction {
	/// <summary>
	/// This is cached in OnEnter so that OnExit unsubscribes from the same PresentMain instance.
	/// </summary>
	private PresentMain present_main_;

	public override void OnEnter ()
	{
		GameSystem.portal_manager._launcher_ctrl.EnablePanel (true);

		present_main_ = Singleton<PresentMain>.instance;
		// Every += here has a matching -= in OnExit. Without it, each new entry would add the
		// handler again, and one press would call it several times.
		present_main_.android_back_key.back += _back;
		present_main_.setColliderEnabled (true);
		present_main_.setScrollUIItemEnable (true);

		// 受け取り選択リストのクリア
		present_main_.select_list.Clear ();

		// アイテムボタンイベント
		present_main_.event_lisnener.back += _back;
		present_main_.event_lisnener.lumping += _lumping;
		present_main_.event_lisnener.limitation += _limitation;
		present_main_.event_lisnener.different += _different;
	}

	public override void OnExit()
	{
		present_main_.android_back_key.back -= _back;
		present_main_.setColliderEnabled (false);
		present_main_.setScrollUIItemEnable (false);

		// アイテムボタンイベント
		present_main_.event_lisnener.back -= _back;
		present_main_.event_lisnener.lumping -= _lumping;
		present_main_.event_lisnener.limitation -= _limitation;
		present_main_.event_lisnener.different -= _different;
	}

	public void _back(){
		// se
		present_main_.playSe ("cancel");

		// Back leaves the state through an FSM event rather than through Finish.
		Fsm.Event ("Back");
	}

	/// <summary>
	/// 一括受け取り
	/// </summary>
	public void _lumping(){
		// se
		present_main_.playSe ("select");

		//　受け取りタイプの設定
		present_main_.setPresentReceiptType(PresentMain.PresentReceiptType.Lumping);

		// 選択リストに追加
		present_main_.select_list = _getPresentData(present_main_.present_list.item_list);

		// select_list now holds at most the first 10 listed presents, whatever their type.
		Finish ();
	}

	/// <summary>
	/// 受け取り可能物のみ受け取り
	/// </summary>
	public void _limitation(){
		//　se
		present_main_.playSe ("select");

		//　受け取りタイプの設定
		present_main_.setPresentReceiptType (PresentMain.PresentReceiptType.Limitation);

		//　受け取りできる物
		List<PresentData> present_data_list = new List<PresentData>();
		// Only presents whose type passes _presentItemTypeCheck are kept, in list order, before
		// the same 10-item cap is applied.
		foreach (PresentData data in present_main_.present_list.item_list) {
			if (_presentItemTypeCheck (data.type)) {
				present_data_list.Add (data);
			}
		}

		// 選択リストに追加
		present_main_.select_list = _getPresentData (present_data_list);

		Finish ();
	}

	/// <summary>
	/// 個別受け取り
	/// </summary>
	public void _different(PresentData in_data){
		//　se
		present_main_.playSe ("select");

		//　受け取りタイプ
		present_main_.setPresentReceiptType (PresentMain.PresentReceiptType.Different);

		//　個別受け取り
		present_main_.select_list.Add (in_data);

		// OnEnter cleared select_list, so after a fresh entry it holds only this one present.
		Finish ();
	}

	/// <summary>
	/// Gets the data of the present.
	/// </summary>
	/// <returns>The present data.</returns>
	/// <param name="in_present_data_list">In present data list.</param>
	private List<PresentData> _getPresentData(List<PresentData> in_present_data_list){
		// The selection is capped at 10 from the front: 25 items give indices 0 to 9, 4 items give
		// all 4, and an empty list gives an empty list rather than null.
		List<PresentData> selection_list = null;
		int data_count = in_present_data_list.Count;

		if (data_count > 10) {
			selection_list = in_present_data_list.GetRange (0, 10);
		} else {
			selection_list = in_present_data_list.GetRange (0, data_count);
		}

		return selection_list;
	}

	/// <summary>
	/// Presents the item type check.
	/// プレゼントの受け取り可能判定
	/// </summary>
	/// <returns><c>true</c>, if item type check was presented, <c>false</c> otherwise.</returns>
	/// <param name="in_present_item_type">In present item type.</param>
	private bool _presentItemTypeCheck(int in_present_item_type){
		//　プレゼントの受け取り形
		if (in_present_item_type == GameDef.PRIZE_TYPE_CHARACTER ||
			in_present_item_type == GameDef.PRIZE_TYPE_CHARACTER_GROWTH ||
			in_present_item_type == GameDef.PRIZE_TYPE_ABILITY ||
			in_present_item_type == GameDef.PRIZE_TYPE_BATTLEPIECE) {
			// Exactly these four prize types count as receivable, and every other type returns
			// false.
			return true;
		}

		return false;
	}
	
} // class PresentMainState
} // namespace
