/*
 * Moves the back button between point 0 (hidden) and point 1 (shown), and disables its UI item
 * until the move ends so it cannot be pressed while moving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ellania;

namespace ellania.Boss {

public class BossBackButton : MonoBehaviour {
		#region Value
	//ボタン
	[SerializeField]	private tk2dUIItem item_;//アイテムの参照
	//アニメーション
	[SerializeField]	private PointMoveAnimation point_move_;//アニメーション
		#endregion
	public tk2dUIItem item { get{return item_;} }
	public bool is_move_end { get{ return point_move_.isEnd ();} }
	//開く
	public void open() {
		// Placed at the start point before the target is set, so each open plays the full move.
		point_move_.current_idx = 0;
		point_move_.resetCurrentdPoint ();
		point_move_.setPoint (1);
		StartCoroutine (moveWait ());
	}
	//閉じる
	public void close() {
		point_move_.current_idx = 1;
		point_move_.resetCurrentdPoint ();
		point_move_.setPoint (0);
		StartCoroutine (moveWait ());
	}
	//移動中は触らせない
	private IEnumerator moveWait() {
		item_.enabled = false;
		while (true) {
			if (point_move_.isEnd ()) {
				break;
			}
			yield return null;
		}
		item_.enabled = true;
	}
}
}
