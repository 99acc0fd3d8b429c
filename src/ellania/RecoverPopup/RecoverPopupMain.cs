/*
 * Scene singleton holding the references the recovery popup states share. These are the item list
 * and its row item, the popup window, the back-button animation, the Android back key, the sound
 * clips, the recovery type and the allowed item ids. Awake initializes the list with the spawn
 * item.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.RecoverPopup
{
	/**
	 * AP回復画面制御
	 */
	public class RecoverPopupMain : Singleton<RecoverPopupMain>
	{
		//	王冠回復リスト
		[SerializeField]
		private RecoverList ap_recover_list_;

		/// <summary>
		/// Ids that count as recovery items; RecoverItemConnectionState keeps only items that
		/// match.
		/// </summary>
		[SerializeField]
		private List<int> item_id_list_ = new List<int>();

		//	回復ポップアップウィンドウ
		[SerializeField]
		private RecoverPopupWindowCustom recover_popup_window_custom_;

		//	戻るボタンアニメーション
		[SerializeField]
		private PointMoveAnimation back_button_move_animation_;

		//	王冠生成アイテム
		[SerializeField]
		private RecoverItem ap_recover_spawn_item_;

		//	王冠回復アイテムリスト
		private List<ItemData> ap_recover_item_list_;

		/// <summary>
		/// Index 0 is used as the confirm sound and index 1 as the cancel or back sound.
		/// </summary>
		[SerializeField]
		private List<AudioClip> recover_se_list_ = new List<AudioClip>();

		//	0 :AP ,  1 :SPIRIT
		[SerializeField]
		private int recover_type_;

		//	Android back キー
		[SerializeField]
		private AndroidBackKey android_back_key_;

		/// <summary>
		/// When true, RecoverConnectionState.OnEnter sends no request.
		/// </summary>
		[SerializeField]
		private bool not_connected_;

		public RecoverList ap_recover_list{ get{ return ap_recover_list_; } }
		public List<ItemData> ap_recover_item_list{ get{ return ap_recover_item_list_; } set{ ap_recover_item_list_ = value; } }
		public RecoverPopupWindowCustom recover_popup_window_custom{ get{ return recover_popup_window_custom_; } }
		public PointMoveAnimation back_button_move_animation{ get{ return back_button_move_animation_; } }
		public List<int> item_id_list{ get{ return item_id_list_; } }
		public int recover_type { get{ return recover_type_; } }
		public List<AudioClip> recover_se_list{ get{ return recover_se_list_; } }
		public AndroidBackKey android_back_key { get{ return android_back_key_; } }
		public bool not_connected{get{ return not_connected_; } set{ not_connected_ = value; } }

		/**
		 * 起動時１度のみ実行
		 */
		private void Awake()
		{
			ap_recover_list_.initialize( ap_recover_spawn_item_ ); 
		}
	}
}
