/*
 * Scene controller for the sell screen, which the PlayMaker states reach through
 * Singleton<SellMain>. It holds the serialized lists, popups and guard collider, builds the
 * character, ability and battle piece lists, and keeps the ability and battle piece selections
 * capped at SELL_ITEM_MAX. The item handlers toggle selection and refresh the sell information
 * totals, and tab, sell and navigation input becomes the FSM events "Tab", "Sell" and "Back".
 * Header and launcher button events are subscribed in Awake and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using ellania.Portal;
using ellania.CardList;
using BattlePiece = ellania.BattlePiece;
using System;

namespace ellania.Sell
{

public class SellMain : SceneMain<SellMain>
{

	// 売却できるアイテムの上限数は100
	public const int SELL_ITEM_MAX = 100;

	#region プロパティ
	public PlayMakerFSM main_fsm {
		get { return this.main_fsm_; }
	}

	public SellListHolder sell_list_holder {
		get { return this.sell_list_holder_; }
	}

	public SellCheckPopupWindow sell_check_window {
		get { return this.sell_check_window_; }
	}

	public SellSoldPopupWindow sell_sold_window {
		get { return this.sell_sold_window_; }
	}

	// バトルピース売却が開放されているか
	public int battlepiece_open { get; set; }
	public string next_scene_name {
		get { return this.next_scene_name_; }
		set { this.next_scene_name_ = value; }
	}

	// バトルピース売却リスト
	public List<BattlePieceCustomData> sell_battlepiece_list {
		get { return this.sell_battlepiece_list_; }
	}

	// 選択中の売却タイプ
	public sellType sell_type {
		get { return this.sell_type_; }
		set { this.sell_type_ = value; }
	}

	// 変更しようとしている売却タイプ
	public sellType next_sell_type {
		get { return this.next_sell_type_; }
		set { this.next_sell_type_ = value; }
	}

	// TABの当たり判定
	public SellTabCollision sell_tab_collisiton {
		get { return this.sell_tab_collisiton_; }
		set { this.sell_tab_collisiton_ = value; }
	}

	// 遷移先のシーンの情報
	public object next_parameter {
		get { return this.next_parameter_; }
		set { this.next_parameter_ = value; }
	}

	// 位置情報保存用
	public SellReturnData sell_return_data {
		get { return this.sell_return_data_; }
		set { this.sell_return_data_ = value; }
	}

	// 位置情報読み込みを行うか
	public bool return_flg {
		get { return this.return_flg_; }
		set { this.return_flg_ = value; }
	}

	public AndroidBackKey android_back_key {
		get { return this.android_back_key_; }
	}

	public GameObject guard_collider {
		get { return this.guard_collider_; }
	}

	public AbilityList ability_list {
		get { return this.ability_list_; }
	}

	public BattlePiece.BattlePieceList battle_piece_list {
		get { return this.battle_piece_list_; }
	}

	/// <summary>
	/// This stays null until the battle piece list is first fetched; SellTabChangeState uses that
	/// null to decide whether to fire "Piece".
	/// </summary>
	public BattlepieceData[] battlepiece_data_list {
		get { return this.battlepiece_data_list_; }
		set { this.battlepiece_data_list_ = value; }
	}

	public long[] battlepiece_equip_list {
		get { return this.battlepiece_equip_list_; }
		set { this.battlepiece_equip_list_ = value; }
	}

	public CardListCounter card_list_counter {
		get { return this.card_list_counter_; }
	}

	#endregion


	// 画面に表示するキャラクタリストの生成
	public void createCharacterList(CardData[] cared_data_list) {
		this.sell_list_holder_.gameObject.SetActive(true);
		this.sell_list_holder_.character_list.createCharacterList(cared_data_list);
	}

	// アビリティ一覧の生成
	public void createAbilityList(CardData[] card_data_list) {

		// アビリティカードのみフィルタリング
		List<SellCardEntity> ability_list = this._filterAbilityCard(card_data_list);

		// 装備中のアビリティを取得
		foreach (SellCardEntity ability in ability_list) {
			ability.send_object = this.gameObject;
			// An ability counts as equipped when any card's slot holds its card_id. The inner
			// break leaves the slot loop and the is_equip check then leaves the card loop, so the
			// search stops at the first match.
			foreach (CardData card_data in card_data_list) {
				foreach (SlotData slot_data in card_data.slot) {
					if (ability.base_.card_id == slot_data.card_id) {
						ability.is_equip = true;
						break;
					}
				}
				if (ability.is_equip == true) {
					break;
				}
			}
		}

		this.ability_list_.gameObject.SetActive(true);
		this.ability_list_.createItemList(ability_list);
	}

	// バトルピースリストの生成
	public void createBattlePieceList() {
		// The equip ids are copied into a list so that matches can be removed without changing the
		// stored array.
		List<long> equip_list = new List<long>(this.battlepiece_equip_list_);
		List<BattlePieceCustomData> list = new List<BattlePieceCustomData>();

		// ここでエンティティにして保存
		foreach (BattlepieceData data in this.battlepiece_data_list_) {
			BattlePieceCustomData custom_data = new BattlePieceCustomData();
			custom_data.base_ = data;

			// 装備数分装備しているのでその分だけいれる
			foreach (long equip in equip_list) {
				// Each equip id marks at most one piece and is then removed, so duplicate ids mark
				// only as many pieces as there are equip entries. With equip ids [5, 5] and three
				// pieces with id 5, the first two are marked and the third is not. The break right
				// after Remove ends the enumeration over the changed list.
				if (equip == data.battlepiece_id) {
					custom_data.is_equip = true;
					equip_list.Remove(equip);	// 重複を防ぐために削除している。
					break;
				}
			}
			
			list.Add(custom_data);
		}

		this.battle_piece_list_.gameObject.SetActive(true);
		this.battle_piece_list_.createItemList(list);
	}

	/// <summary>
	/// リストを閉じる
	/// </summary>
	public void closeList() {
		this.sell_list_holder_.gameObject.SetActive(false);
		this.ability_list_.gameObject.SetActive(false);
		this.battle_piece_list_.gameObject.SetActive(false);
		// The character list is always cleared, while the ability and battle piece lists are
		// deleted only when their item_list is non-null.
		this.sell_list_holder.character_list.deleteCharacterList();

		if (this.ability_list_.item_list != null) {
			this.ability_list_.deleteItemList();
		}

		if (this.battle_piece_list_.item_list != null) {
			this.battle_piece_list_.deleteItemList();
		}
	}

	// 売却情報のリセット
	public void resetSellInfomation() {
		this.sell_list_holder.resetSell();
		
		// Selection flags are cleared on the entity objects themselves before the lists are
		// emptied, so they do not stay marked as selected.
		foreach(SellCardEntity entity in this.sell_ability_list_) {
			entity.is_select = false;
		}
		this.sell_ability_list_.Clear();

		foreach(BattlePieceCustomData entity in this.sell_battlepiece_list_) {
			entity.is_select = false;
		}
		this.sell_battlepiece_list_.Clear();
	}

	void Awake() {
		// リストの初期化
		this.ability_list_.initialize<SellAbilityItem>(this.ability_master_object_); 
		this.battle_piece_list_.initialize<SellBattlePieceItem>(this.battle_piece_master_object_);

		return_flg_ = true;

		// ボタンイベント
		PortalManager portal_manager = GameSystem.portal_manager;
		portal_manager.Init();
		portal_manager._launcher_ctrl._push_event += this._pushLauncherButton;
		portal_manager._header_ctrl._push_strongest_finals_event += this._pushHeaderButton;

		// BGM再生
		playBgm(0);
	}

	/// <summary>
	/// ランチャーボタンが押された時のイベント
	/// </summary>
	private void _pushLauncherButton(string in_scene_name) {
		this._pushHeaderAndLauncherEvent(in_scene_name);
	}

	/// <summary>
	/// ヘッダーボタンが押された時のイベント
	/// </summary>
	private void _pushHeaderButton() {
		this._pushHeaderAndLauncherEvent(GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
	}

	/// <summary>
	/// ランチャー＆ヘッダーボタンが押された時のイベント
	/// </summary>
	private void _pushHeaderAndLauncherEvent(string in_scene_name) {

		// Input is ignored while the fade still covers the screen (alpha above 0), and the scene
		// switch is requested only when no fade is running.
		if (GameSystem.instance.fade.color.a > 0)
		{
			return;
		}

		if (!GameSystem.instance.fade.is_fadeing) {
			this.guard_collider_.SetActive(true);
			this.playSe("select");
			this.next_scene_name_ = in_scene_name;
			this.next_parameter_ = null;
			this.main_fsm_.SendEvent("Back");
		}
	}

	// Branchへ戻る。
	private void _back() {
		if (!GameSystem.instance.fade.is_fadeing) {
			this.playSe("cancel");
			// Unlike the launcher and header path, this path leaves next_parameter unchanged.
			this.next_scene_name_ = "Branch";
			this.main_fsm_.SendEvent("Back");
		}
	}
	
	// アビリティアイテムが押された時
	private void _pushAbilityItem(SellAbilityItem in_ability_item) {
		
		// ロック中は何もしない
		if (!in_ability_item.isLock()) {
			// Locked abilities ignore taps entirely, with no sound and no change to the selection.
			this.playSe("select");
			SellCardEntity in_entity = in_ability_item.getCardEntity();

			// 選択可能かを判断
			// 既に選択されている場合は選択解除に持っていく。
			// セレクトリストからも外す。
			if (in_entity.is_select) {
				in_entity.is_select = false;
				this.sell_ability_list_.Remove(in_entity);
			} else
			
				// 売却の最大数を超えていないか判断
				// 超えていない場合は選択可能にリストに追加する。
				if (this.sell_ability_list_.Count < SellMain.SELL_ITEM_MAX) {
					// Reached only for an unselected item while fewer than SELL_ITEM_MAX are
					// chosen. At 100 selections further taps leave the item unselected, and
					// enableSelect below shows it as unselected.
					in_entity.is_select = true;
					this.sell_ability_list_.Add(in_entity);
				}
		
			// 選択状態を確認して変更する。
			in_ability_item.enableSelect(in_entity.is_select);

			// 表示数を変更
			this.sell_list_holder_.sell_infomation.setAbilityInfomation(this.sell_ability_list_);
		}
	}

	// 指定したバトルピースが押された時
	private void _pushBattlePieceItem(SellBattlePieceItem in_battle_piece) {
		BattlePieceCustomData data = in_battle_piece.getBattlePieceCustomData();
			
		// A locked piece shows the improper marker instead of changing its selection; a tap on an
		// unlocked piece hides the marker again.
		if (!in_battle_piece.isLock()) {

			this.playSe("select");
			in_battle_piece.improper.SetActive(false);

			// 選択可能かを判断
			// 既に選択されている場合は選択解除に持っていく。
			// セレクトリストからも外す。
			if (data.is_select) {
				data.is_select = false;
				this.sell_battlepiece_list_.Remove(data);
				in_battle_piece.setSelect(false);
			} else

				// 売却の最大数を超えていないか判断
				// 超えていない場合は選択可能にリストに追加する。
				if (this.sell_battlepiece_list_.Count < SellMain.SELL_ITEM_MAX) {
					// This uses the same cap as abilities: at SELL_ITEM_MAX the tap plays the
					// sound but selects nothing.
					data.is_select = true;
					this.sell_battlepiece_list_.Add(data);
					in_battle_piece.setSelect(true);
				}
			
			
			this.sell_list_holder_.sell_infomation.setBattlePieceInfomation(this.sell_battlepiece_list_);
		} else {
			in_battle_piece.improper.SetActive(true);
		}
	}

	void OnDestroy()
	{
		// ヘッダー、ランチャーのボタンイベント削除
		if (GameSystem.portal_manager._launcher_ctrl != null) {
			// Unsubscribing happens only while the launcher controller still exists. The launcher
			// panel is re-enabled here because SellMainState disables it when it exits.
			GameSystem.portal_manager._launcher_ctrl._push_event -= this._pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= this._pushHeaderButton;
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
		}
	}

	private void _sell() {
		this.playSe("select");
		this.main_fsm_.SendEvent("Sell");
	}

	/// <summary>
	/// タブ押し込んだとき
	/// </summary>
	/// <param name="in_type">次のリストタイプ</param>
	private void _pushTab(sellType in_type) {
		// SellTubButton calls this method by name through SendMessage, so its name and signature
		// must stay as they are. The chosen type becomes sell_type only when SellMoveOutState
		// finishes.
		this.playSe("select");
		this.next_sell_type_ = in_type;
		this.main_fsm_.SendEvent("Tab");
	}

	/*
	 * アビリティカードのみフィルタリング
	 */
	private List<SellCardEntity> _filterAbilityCard(CardData[] card_list) {
		
		List<SellCardEntity> list = new List<SellCardEntity>();
		
		foreach(CardData base_ in card_list) {
			
			if (base_.card_type == GameDef.CARD_TYPE_ABILITY) {
				list.Add(new SellCardEntity(base_));
			}
		}
		
		return list;
	}

	#region プライベート
	[SerializeField]
	private PlayMakerFSM main_fsm_;
	[SerializeField]
	private SellListHolder sell_list_holder_;
	[SerializeField]
	private SellCheckPopupWindow sell_check_window_;
	[SerializeField]
	private SellSoldPopupWindow sell_sold_window_;
	/// <summary>
	/// These are the current selections; the tap handlers keep each one at no more than
	/// SELL_ITEM_MAX entries.
	/// </summary>
	private List<SellCardEntity> sell_ability_list_ = new List<SellCardEntity>();
	private List<BattlePieceCustomData> sell_battlepiece_list_ = new List<BattlePieceCustomData>();
	private sellType sell_type_;
	private sellType next_sell_type_;
	[SerializeField]
	private SellTabCollision sell_tab_collisiton_;
	private string next_scene_name_ = string.Empty;
	private object next_parameter_ = null;
	private SellReturnData sell_return_data_ = new SellReturnData();
	/// <summary>
	/// SellTabChangeState clears this after it restores the saved selection and scroll once, so
	/// later tab changes do not restore them again.
	/// </summary>
	private bool return_flg_ = true;
	[SerializeField]
	private AndroidBackKey android_back_key_ = null;
	[SerializeField]
	private GameObject guard_collider_;
	// アビリティリスト作成マスター
	// 汎用リスト関連
	[SerializeField]
	private AbilityList ability_list_;
	[SerializeField]
	private SellAbilityItem ability_master_object_;
	private BattlepieceData[] battlepiece_data_list_;
	private long[] battlepiece_equip_list_;
	// バトルピースリスト作成マスター
	// 汎用リスト関連
	[SerializeField]
	private ellania.BattlePiece.BattlePieceList battle_piece_list_ = null;
	[SerializeField]
	private SellBattlePieceItem battle_piece_master_object_;
	[SerializeField]
	private CardListCounter card_list_counter_;
	#endregion

}

}
