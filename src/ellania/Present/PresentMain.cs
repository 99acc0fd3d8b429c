/*
 * Runs the present scene. It owns the present list, popup window, fade and header animations, and
 * other scripts reach them through properties on the singleton instance. Awake hands the item
 * object to the list. Start subscribes to the launcher and header strongest-finals button events,
 * and OnDestroy removes both, closes the popup, stops the BGM and re-enables the launcher panel.
 * Receiving works on select_list_: checkNotReceiveItem trims it against a server array, then
 * getPresentReceiptResult turns what remains into the result text. That call also sets
 * present_category_count_, which the result popup reads to size itself, so the text must be built
 * before that popup opens.
 */
namespace ellania.Present
{
	using UnityEngine;
	using System.Collections.Generic;
	using System;

	/// <summary>
	/// Present main.
	/// </summary>
	public class PresentMain : SceneMain<PresentMain>
	{
		/// <summary>
		/// プレゼントの受取情報.
		/// Count分表示したい文言
		/// </summary>
		private	class PresentDetail
		{
			public int		present_type_;	///< プレゼント->プレゼントアイテム->アイテムのtypeと対応, 表示したいアイテムの数などを判断するのに使用
			public int		present_id_;	///< プレゼント->プレゼントアイテム->アイテムのIdと対応
			/// <summary>
			/// Summed num of every merged present with the same type and id.
			/// </summary>
			public int		present_count_;
			/// <summary>
			/// Text placed before the count on a result line. It is a fixed label for characters
			/// and growth cards, and the present name otherwise.
			/// </summary>
			public string	present_title_	= string.Empty;
			public string	present_unit_	= string.Empty;

			
			public PresentDetail()
			{
			}
		}

		/// <summary>
		/// プレゼント受取区分
		/// </summary>
		public enum PresentReceiptType
		{
			Lumping,		///< 一括
			Limitation,		///< 上限
			Different,		///< 個別
		}

		/// 公開メソッド

		/// <summary>
		/// プレゼント受取区分セット
		/// </summary>
		/// <param name="in_present_receipt_type">プレゼント受取区分</param>
		public void setPresentReceiptType(PresentReceiptType in_present_receipt_type)
		{
			// Chooses which message branch _getPresentReceiptResult takes. The public field
			// present_receipt_type_ can also be written directly.
			this.present_receipt_type_	= in_present_receipt_type;
		}

		/// <summary>
		/// 自分で持っているやつを判断して送る
		/// </summary>
		/// <returns>受取結果を文言にして返す</returns>
		public string getPresentReceiptResult()
		{
			return this._getPresentReceiptResult();
		}
		
		/// <summary>
		/// コライダー数一括変更
		/// </summary>
		/// <param name="in_enabled">コライダー有効可否</param>
		public void setColliderEnabled(bool in_enabled)
		{
			// 一括でコライダーの可否切り替え
			foreach(var collier in this.collier_list_)
			{
				// Covers only the colliders listed in the inspector. The per-row colliders of the
				// present items are switched separately by _setItemCollider.
				collier.enabled	= in_enabled;
			}
		}
		public void setScrollUIItemEnable(bool in_enabled){
			this.scroll_item_.enabled	= in_enabled;
		}


		/// <summary>
		/// 受け取れないアイテムをリストから消す
		/// </summary>
		///  <param name="in_present_data_list">サーバから返って来た配列.どれを受け取れたかを示す</param>
		public void checkNotReceiveItem(PresentData[] in_present_data_list)
		{
			this._checkNotReceiveItem(in_present_data_list);
		}

#region [SerializeField]変数
		[SerializeField]
		private	PresentItem 						master_object_		= null;
		[SerializeField]
		private	PresentList 						present_list_		= null;
		[SerializeField]
		private PresentEventListener				event_lisnener_		= null;
		
		[SerializeField]
		private	FadeQuad							fade_quad_			= null;
		[SerializeField]
		private	PresentPopupWindowCustom			popup_window_		= null;
		[SerializeField]
		private	PresentPopupWindowParameterSettingConnecter	popup_window_parameter_connecter_	= null;

		[SerializeField]
		private	PointMoveAnimation					scene_title_		= null;
		[SerializeField]
		private	PointMoveAnimation					back_button_		= null;

		[SerializeField]
		private	tk2dUIItem							scroll_item_		= null;
		[SerializeField]
		private	PresentNewCharacterControl			present_new_character_control_	= null;
		[SerializeField]
		private	AndroidBackKey						android_back_key_	= null;		///< ポップアップウィンドウ用

		[SerializeField]
		private List<BoxCollider2D>					collier_list_		= new List<BoxCollider2D>();
#endregion	[SerializeField]変数
		
#region	変数
		/// <summary>
		/// Presents being received in the current request. It is trimmed by _checkNotReceiveItem
		/// and read by the result text builders.
		/// </summary>
		private List<PresentData>	select_list_		= new List<PresentData>();
		private List<PresentData>	present_dala_list_	= new List<PresentData>();
		private List<CardData>		card_data_list_;		///< 生成したカードデータリスト キャラクター表示情報に使用する
		
		/// <summary>
		/// [列挙値参照]プレゼント受取区分
		/// </summary>
		public	PresentReceiptType			present_receipt_type_;

		/// <summary>
		/// Set by _presentItemDataList, or to 1 for a single receipt. It keeps its previous value
		/// when select_list_ is empty.
		/// </summary>
		private int							present_category_count_;	///< 表示するカテゴリー数
		/// <summary>
		/// Set by every _checkNotReceiveItem call, and cleared only after a Lumping or Limitation
		/// result text has appended the partial-receipt note.
		/// </summary>
		private bool						not_recive_item_;			///< 受け取れないアイテムをリストがから削除したか
#endregion 変数

#region	プロパティ
		public PresentList present_list
		{
			get { return this.present_list_; }
		}
		public PresentEventListener event_lisnener
		{
			get { return this.event_lisnener_; }
		}
		public List<PresentData> present_data_list
		{
			get { return this.present_dala_list_; }
			set { this.present_dala_list_ = value; }
		}
		public List<PresentData> select_list
		{
			get { return this.select_list_; }
			set { this.select_list_ = value; }
		}
		public List<CardData> card_data_list
		{
			get { return this.card_data_list_; }
			set { this.card_data_list_ = value; }
		}
		public FadeQuad fade_quad
		{
			get { return this.fade_quad_; }
		}
		public PresentPopupWindowCustom popup_window
		{
			get { return this.popup_window_; }
		}
		public PresentPopupWindowParameterSettingConnecter popup_window_parameter_connecter
		{
			get { return this.popup_window_parameter_connecter_; }
		}
		
		public PointMoveAnimation scene_title
		{
			get { return this.scene_title_; }
		}
		public PointMoveAnimation back_button
		{
			get { return this.back_button_; }
		}
		public PresentNewCharacterControl present_new_character_control
		{
			get { return this.present_new_character_control_; }
		}
		public int present_category_count
		{
			get { return this.present_category_count_; }
		}
		public AndroidBackKey android_back_key
		{
			get { return this.android_back_key_; }
		}
#endregion	プロパティ

#region	関数(コールバック系)
		/// <summary>
		/// 初期化
		/// </summary>
		private void Awake()
		{
			this.present_list_.initialize(this.master_object_);
		}

		/// <summary>
		/// 初回更新前処理
		/// </summary>
		private void Start()
		{
			// ヘッダーのボタン短押し処理
			GameSystem.portal_manager._launcher_ctrl._push_event += this._pushLauncherButton;
			// ヘッダーの強者決定戦ボタン短押し処理
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += this._pushHeaderButton;
		}
	
		/// <summary>
		/// 破棄時の処理
		/// </summary>
		private void OnDestroy()
		{
			GameSystem.instance.popup_window.Close();

			// 音楽止める
			this.stopBgm();

			// ヘッダーのボタン短押し処理
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			// Each subscription added in Start is removed here, so a later button press does not
			// call into this destroyed scene object.
			GameSystem.portal_manager._launcher_ctrl._push_event -= this._pushLauncherButton;

			// フレームの強者決定戦ボタン短押し処理 解除
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= this._pushHeaderButton;
		}
#endregion	関数(コールバック系)

#region	関数(非公開系)
		/// <summary>
		/// 受け取れないアイテムをリストから消す
		/// </summary>
		/// <param name="in_present_data_list">受け取りデータ(<see cref="PresentData"/>)</param>
		private void _checkNotReceiveItem(PresentData[] in_present_data_list)
		{
			// GameSystem.master_storage.getPresentの処理番号draw=3,draw=4で利用
			var resend_item	= new List<PresentData>();

			// Nested search: each selected present is compared with every returned entry by
			// present_id and collected on the first match. Removal happens after the loop, because
			// removing from select_list_ while enumerating it would throw.
			foreach(var present_item in this.select_list_)
			{
				foreach(var receipt_item in in_present_data_list)
				{
					if(present_item.present_id == receipt_item.present_id)
					{
						resend_item.Add(present_item);
						break;
					}
				}
			}

			// リカバリー用リストからサーバに送った配列を削除
			foreach(var item in resend_item)
			{
				this.select_list_.Remove(item);
			}

			// 受け取れなかったやつがあるので、true
			this.not_recive_item_	= true;
		}
		
		/// <summary>
		/// 自分で持っているやつを判断して送る
		/// </summary>
		/// <returns>受取結果を文言にして返す</returns>
		private string _getPresentReceiptResult()
		{
			var present_result		= string.Empty;

			// An empty selection always yields the limit message, whatever the receipt type, and
			// leaves present_category_count_ unchanged.
			if(this.select_list_.Count == 0)
			{
				present_result	= "所持数制限に達しているため\n";
				present_result	+= "受け取れるものがありませんでした。";
			}
			else
			{
				switch(this.present_receipt_type_)
				{
					case PresentReceiptType.Lumping:
					case PresentReceiptType.Limitation:
						{
							// _presentItemDataList also updates present_category_count_ as a side
							// effect. Because of that, the count matches the lines in this text.
							present_result	= this._presentItemDataList() + "\nを受け取りました！\n(受け取りは最新10件までとなります。)";
							if(not_recive_item_)
							{
								present_result	+= "\n<color=#ffff65ff>(一部のプレゼントを受け取ることができませんでした。)</color>";
								this.not_recive_item_	= false;
							}
							break;
						}
					case PresentReceiptType.Different:
						{
							this.present_category_count_	= 1;

							// Only the first selected present is reported. The Count check above
							// guarantees at least one entry exists.
							present_result	= this.select_list_[0].name + "×" + this.select_list_[0].num + "\nを受け取りました！";
							break;
						}
					default:
						{
							Debug.LogError("-----　Out of Range -----");
							break;
						}
				}
			}

			return present_result;
		}

		/// <summary>
		/// ヘッダーのボタン押下イベントハンドラ
		/// </summary>
		/// <param name="in_scene_name">押したボタンのシーン名</param>
		private void _pushLauncherButton(string in_scene_name)
		{
			this._pushHeaderAndLauncherEvent(in_scene_name);
		}

		/// <summary>
		/// ヘッダーの強者決定戦ボタン押下イベントハンドラ
		/// </summary>
		private void _pushHeaderButton()
		{
			// (楽したいので強者決定戦ボタン押下時用処理はlauncherと統合)
			this._pushHeaderAndLauncherEvent(GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
		}
		
		private void _pushHeaderAndLauncherEvent(string in_scene_name)
		{
			// Input is shut off before the scene change: the popup, the scroll area, the listed
			// colliders and every row collider are all disabled.
			GameSystem.instance.popup_window.Close();
			this.setScrollUIItemEnable(false);
			this.setColliderEnabled(false);
			// アイテムのコライダーもろとも削る
			this._setItemCollider(false);

			// While a fade is running, no scene is requested and no sound plays. The input still
			// stays disabled from the steps above.
			if(!GameSystem.instance.fade.is_fadeing)
			{
				this.playSe("select");
				GameSystem.scene_manager.setScene(in_scene_name, null);
			}
		}

		/// <summary>
		/// プレゼントアイテムリストゲッター
		/// </summary>
		/// <returns>受取アイテム情報を詰め込んだ文字列</returns>
		private string _presentItemDataList()
		{
			var res_msg	= string.Empty;
			// レスポンスのなかにはタイプ違いで、同じIDのものがあるので、統合し、保存するリストを実装する必要がある
			// ただし初期化時は時間かかる上にどうでも良いので、ボタン押下から実装する

			var present_detail_list	= new List<PresentDetail>();

			foreach(var present in this.select_list_)
			{
				// A type not listed below adds no line and does not count toward
				// present_category_count_.
				switch(present.type)
				{
					// キャラクター
					case GameDef.PRIZE_TYPE_CHARACTER:
						// Characters and growth cards pass id 0, so all presents of one of these
						// types merge into one line whatever their ids. For example, two character
						// presents with num 1 and 2 give "キャラクター ×3".
						present_detail_list	= this._analyzePresentDetail(present_detail_list, 0, present.type, present.num, "キャラクター", " 枚");
						break;
					// 成長カード
					case GameDef.PRIZE_TYPE_CHARACTER_GROWTH:
						present_detail_list	= this._analyzePresentDetail(present_detail_list, 0, present.type, present.num, "成長カード", " 枚");
						break;
					// 個数で数えるアイテム類
					case GameDef.PRIZE_TYPE_ITEM:
					case GameDef.PRIZE_TYPE_CP:
					case GameDef.PRIZE_TYPE_ABILITY:
					// These types merge by id and type, so the same id under different
					// types stays separate.
					case GameDef.PRIZE_TYPE_BATTLEPIECE:
						present_detail_list	= this._analyzePresentDetail(present_detail_list, present.id, present.type, present.num, present.name, " 個");
						break;
					// ポイント
					case GameDef.PRIZE_TYPE_EVENT_POINT:
						present_detail_list	= this._analyzePresentDetail(present_detail_list, present.id, present.type, present.num, present.name, " Point");
						break;
					// ゴールド
					case GameDef.PRIZE_TYPE_GOLD:
						present_detail_list	= this._analyzePresentDetail(present_detail_list, present.id, present.type, present.num, present.name, " G");
						break;
				}
			}

			// 総受け取り数をカウント
			this.present_category_count_	= present_detail_list.Count;

			foreach(PresentDetail present_detail in present_detail_list)
			{
				// Each line is the title, " ×" and the summed count, followed by a newline.
				res_msg	+= present_detail.present_title_ + " ×" + present_detail.present_count_ + "\n";
			}
			
			return res_msg;
		}

		/// <summary>
		/// プレゼント受取量の算出と格納を行う
		/// id,typeが同じものは同じ報酬なので、加算する
		/// </summary>
		/// <param name="in_present_detail_list">プレゼント表示用リスト</param>
		/// <param name="in_present_id">アイテムのid</param>
		/// <param name="in_present_count">受取数</param>
		/// <param name="in_presnet_title">アイテム名</param>
		/// <returns>プレゼント表示用に加工したリスト</returns>
		private List<PresentDetail> _analyzePresentDetail(List<PresentDetail> in_present_detail_list, int in_present_id, int in_present_type, int in_present_count, string in_presnet_title, string in_present_unit)
		{
			// The list is changed in place and the same instance is returned. Callers reassign it,
			// but no copy is made.
			var in_present_detail	= in_present_detail_list;

			// 同じプレゼント受取量
			var diff_present_detail	= this._checkPresentDetail(in_present_detail_list, in_present_id, in_present_type);

			if(diff_present_detail == null)
			{
				diff_present_detail	= new PresentDetail();
				diff_present_detail.present_type_	= in_present_type; 
				diff_present_detail.present_id_		= in_present_id;
				diff_present_detail.present_count_	= in_present_count;
				diff_present_detail.present_title_	= in_presnet_title;
				diff_present_detail.present_unit_	= in_present_unit;
				in_present_detail.Add(diff_present_detail);
			}
			else
			{
				// A matching type and id only increases the count; the title and unit stay as
				// first recorded.
				diff_present_detail.present_count_	+= in_present_count;
			}

			return in_present_detail;
		}

		/// <summary>
		/// プレゼント受取量の算出(同じのがあったら取る)
		/// </summary>
		/// <param name="in_present_detail_list">プレゼント表示用リスト</param>
		/// <param name="in_present_id">時点idと合致するプレゼントアイテムの受取情報(<see cref="PresentDetail"/>があれば取る)</param>
		/// <param name="in_present_type">時点プレゼントtypeと合致するプレゼントアイテムの受取情報(<see cref="PresentDetail"/>があれば取る)</param>
		/// <returns>プレゼントの受取情報</returns>
		private PresentDetail _checkPresentDetail(List<PresentDetail> in_present_detail_list, int in_present_id, int in_present_type)
		{
			// Linear search that returns the first entry with the same type and id, or null when
			// none exists.
			foreach(var present_detail in in_present_detail_list)
			{
				if(present_detail.present_type_ == in_present_type &&
				   present_detail.present_id_ == in_present_id)
				{
					return present_detail;
				}
			}

			return null;
		}

		/// <summary>
		/// 全アイテムのpresentItemのコライダーに対する可否変更
		/// </summary>
		/// <param name="in_enabled">可否変更 true = 有効状態</param>
		private void _setItemCollider(bool in_enabled)
		{
			var present_objects	= this.present_list_.item_object_list;

			foreach(var object_data in present_objects)
			{
				// Every object held by the list must carry a PresentItem component, or this lookup
				// fails.
				var item	= object_data.Value.GetComponent<PresentItem>();
				item.setItemColliderEnable(in_enabled);
			}
		}
#endregion 関数(非公開系)
	}
}
