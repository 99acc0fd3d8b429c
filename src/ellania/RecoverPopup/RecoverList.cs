/*
 * Item list for the recovery popup, initialized by RecoverPopupMain.Awake.
 */
using UnityEngine;

namespace ellania.RecoverPopup
{
	/**
	 * アイテム回復画面リスト
	 */
	public class RecoverList : BaseList<ItemData>
	{
		public RecoverList() {}

	}
}
