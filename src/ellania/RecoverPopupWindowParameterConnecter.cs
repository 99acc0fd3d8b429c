/*
 * Scene component exposing read-only references to the AP recovery item-select and use-check popup
 * objects assigned in the inspector.
 */
using UnityEngine;

namespace ellania
{
	/**
	 * AP ビーズ ガチャの個別ポップアップ
	 * シーンに置くもの
	 */
	public class RecoverPopupWindowParameterConnecter : MonoBehaviour
	{
		//	AP回復アイテム選択
		[SerializeField]
		private APRecoverItemSelect ap_recover_item_select_;

		//	AP回復アイテム使用確認
		[SerializeField]
		private APRecoverItemUseCheck ap_recover_item_use_check_;


		public APRecoverItemSelect ap_recover_item_select { get{ return ap_recover_item_select_; } }
		public APRecoverItemUseCheck ap_recover_item_use_check { get{ return ap_recover_item_use_check_; } }

	}
}
