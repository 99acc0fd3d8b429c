/*
 * Drives the boss area menu: one tab per area, a boss list for the selected area, and open, close
 * and tab-change animations. Each animation runs in a coroutine that sets is_move_, and open,
 * close and tab pushes are ignored while it is set. The selected tab is identified by comparing
 * the tab_name_ label with each tab's area name, and the battle lookups use the same match. Each
 * time area data or the shown tab changes, the result is saved as recovery data through the scene
 * manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ellania;

namespace ellania.Boss {

public class BossAreaMenu : MonoBehaviour {
		#region Value
	[SerializeField]
		private TextMesh tab_name_;//タブの名前
	[SerializeField]
		private TextMesh text_count_;

	[SerializeField]
		private BossSelectList select_list_;

	[SerializeField]
		private List<BossAreaTab> tab_list_ = new List<BossAreaTab>();//作成したタブのリスト
	private List<BossBattleAreaData> area_data_ = new List<BossBattleAreaData> ();//エリア情報
	/// <summary>
	/// Set by every coroutine for its whole run, including the waits for the list animations.
	/// </summary>
	private bool is_move_;//移動中フラグ
	private bool is_end_;
	public bool is_end{
		set { is_end_ = value; }
		get{ return is_end_; }
	}
	public bool is_move {get{return is_move_;}}
	/// <summary>
	/// Indexes into the shown area's boss_list in the lookups below.
	/// </summary>
	public int select_id { set{select_list_.select_id = value;} get { return select_list_.select_id; } }
	public bool is_select {get{return select_list_.is_select;}}
		#endregion

		#region BossExternalFunction
	//エリアの開く処理
	public void open() {
		// Ignored during an animation, so a second open cannot start overlapping coroutines.
		if (is_move_)return;
		gameObject.SetActive (true);
		is_end_ = false;
		select_list_.is_select = false;
		//エリア情報を探して表示エリアを決定
		for (int ii = 0; ii < tab_list_.Count; ++ii) {
			if (tab_list_ [ii].area_data.is_open == 1) {
				_setCurrentTab (tab_list_ [ii]);
				break;
			}
		}
		StartCoroutine (openCoroutine ());
	}

	public void close() { if(false == is_move_) StartCoroutine (closeCoroutine ()); }
	public void setAreaDataList(BossBattleAreaData[] in_area_data) {
		Debug.Log ("in_area_data.lng:" + in_area_data.Length + " tab_list_.lng:" + tab_list_.Count);
		// Tab ii shows area l_data_id[ii]: the first tab gets area 7, the second area 0, the third
		// area 6, and so on.
		int[] l_data_id = new int[]{ 7,0,6,1,2 };
		area_data_.Clear ();
		foreach (BossBattleAreaData in_data in in_area_data)area_data_.Add (in_data);//エリア情報を登録
		for (int ii = 0; ii < tab_list_.Count; ++ii) {
			// Lets each tab forward its clicks to _pushTab on this object through SendMessage.
			tab_list_ [ii].owner = gameObject;
			tab_list_ [ii].area_data = area_data_ [l_data_id [ii]];
			BossAreaTab.IconStatus l_status = BossAreaTab.IconStatus.NOT_SELECT;
			// Tabs of areas with is_open equal to 0 are grayed out and cannot be clicked; the
			// others start unselected.
			if (tab_list_ [ii].area_data.is_open == 0)l_status = BossAreaTab.IconStatus.NOT_PRESS;
			tab_list_ [ii].setIconStatus(l_status);
		}
		if (tab_list_.Count <= 0) {
			Debug.LogError("area data not found.");
			return;
		}
		Singleton<BossSelectMain>.instance.recovery_data.scene_name_ = "BossSystem";
		Singleton<BossSelectMain>.instance.recovery_data.area_data_ = area_data_;
		GameSystem.scene_manager.setParamater(Singleton<BossSelectMain>.instance.recovery_data);
	}

	//表示中のエリアから選択されているエリアデータを返す
	public BossBattleData getCurrentBattleData() {
		// Uses the displayed tab name, so the result reflects the last tab set by _setCurrentTab;
		// returns null when no tab's area name matches.
		foreach (BossAreaTab tab in tab_list_) {
			if (tab_name_.text == tab.area_data.area_name) {
				return tab.area_data.boss_list [select_list_.select_id];
			}
		}
		return null;
	}
	public BossBattleQuestData[] getCurrentQuestList() {
		foreach (BossAreaTab tab in tab_list_) {
			if (tab_name_.text == tab.area_data.area_name) {
				return tab.area_data.boss_list [select_list_.select_id].quest_list;
			}
		}
		return null;
	}
	//表示中のエリアから目的のボスIDを探し自分がどこに保存されてるか返す
	public int getBossBattleDataID(BossBattleData in_data) {
		// Matches by boss_character_id within the shown area and returns its index in boss_list;
		// returns 0 when nothing matches.
		foreach (BossAreaTab tab in tab_list_) {
			if (tab_name_.text == tab.area_data.area_name) {
				for (int ii = 0; ii < tab.area_data.boss_list.Length;++ii) {
					BossBattleData boss_data = tab.area_data.boss_list [ii];
					if (boss_data.boss_character_id == in_data.boss_character_id) {
						return ii;
					}
				}
			}
		}
		return 0;
	}
		#endregion

	//指定した名前のタブを表示する
	public void _setCurrentTab(string tab_anme) {
		// Every tab with this area name is applied in turn, so with duplicate names the last one
		// ends up shown.
		foreach (BossAreaTab tab in tab_list_) {
			if (tab.area_data.area_name == tab_anme) {
				_setCurrentTab (tab);
			}
		}
	}
	//タブを押したら
	private void _pushTab(BossAreaTab in_tab) {
		if (is_move_)return;
		// Pushing the tab already shown, or pushing while the launcher is being pushed, does
		// nothing.
		if (!Singleton<BossSelectMain>.instance.is_launcher_push && tab_name_.text != in_tab.area_data.area_name) {
			Debug.Log ("push tab:" + in_tab.area_data.area_name);
			StartCoroutine (changeTab (in_tab));
		}
	}
	//タブを変更する
	IEnumerator changeTab(BossAreaTab in_tab){
		if (is_move_)yield break;
		Singleton<BossSelectMain>.instance.playSe ("select");//選択した音を鳴らす
		is_move_ = true;
		select_list_.close ();//リストを閉じる
		// The new list is not built until the old one has finished closing, plus one more frame.
		while (true) {//リストが閉じるまで待つ
			if (select_list_.isEnd ())break;
			yield return null;
		}
		yield return null;
		_setCurrentTab (in_tab);//タブとリストを新しく作る
		select_list_.open ();//リストを開く
		while (true) {//リストが開くまで待つ
			if (select_list_.isEnd ())break;
			yield return null;
		}
		yield return null;
		is_move_ = false;
	}
	//表示エリアをセットする
	private void setItem(BossAreaTab in_tab) {
		List<BossBattleData> l_item_list = new List<BossBattleData> ();
		// A boss is listed only if at least one of its quests has quest.is_open other than 0; a
		// boss whose quests all have 0 is left out.
		foreach (BossBattleData data in in_tab.area_data.boss_list) {
			bool is_data = false;
			foreach (BossBattleQuestData q_data in data.quest_list) {
				if (q_data.quest.is_open != 0)is_data = true;
			}
			if (is_data) {
				Debug.Log ("select_item:" + data.boss_name);
				l_item_list.Add (data);
			}
		}
		// Removes the old items before creating new ones, so switching tabs replaces the list
		// instead of adding to it.
		select_list_.deleteItemList ();
		select_list_.createItemList (l_item_list);
		UserData user_data = GameSystem.instance.game_data.user_data;
		TimeRecoverData time_recover_data = user_data.time_recover[2];
		// Shows the val of time_recover entry 2 from the user data.
		text_count_.text = time_recover_data.val.ToString();
	}

	//表示タブを変更する
	private void _setCurrentTab(BossAreaTab in_tab) {
		// Clears the highlight on every tab first, so only in_tab ends up highlighted.
		foreach (BossAreaTab tab in tab_list_) {//全てのタブを未選択状態にする
			tab.setIconSelect (BossAreaTab.IconStatus.NOT_SELECT);
		}
		setItem (in_tab);//表示するエリアのアイテムをセットする
		in_tab.setIconSelect (BossAreaTab.IconStatus.SELECTED);//選択したタブのアイコンを表示する
		tab_name_.text = in_tab.area_data.area_name;//選択したタブのエリアを表示

		Singleton<BossSelectMain>.instance.recovery_data.scene_name_ = "BossSystem";
		Singleton<BossSelectMain>.instance.recovery_data.area_data_ = area_data_;
		// Stores the tab name with the area data, so _setCurrentTab(string) can restore the same
		// tab from recovery data.
		Singleton<BossSelectMain>.instance.recovery_data.tab_name_ = tab_name_.text;
		GameSystem.scene_manager.setParamater(Singleton<BossSelectMain>.instance.recovery_data);
	}
	//メニューを開く処理
	IEnumerator openCoroutine() {
		is_move_ = true;
		// Cleared while the menu animates and set back to true only after the list has finished
		// opening.
		Singleton<BossSelectMain>.instance.is_launcher = false;
		// Waits for any list animation still running, so opening does not start on top of it.
		while (true) {//リストが全て開くまで待つ
			if (select_list_.isEnd ())break;
			yield return null;
		}
		Singleton<BossSelectMain>.instance.menu_title.open ();//タイトルを開く
		Singleton<BossSelectMain>.instance.back_button.open ();//バックボタンを開く
		select_list_.openTab ();//タブを開く
		select_list_.open ();//リストを開く
		while (true) {//リストが開くまで待つ
			if (select_list_.isEnd ())break;
			yield return null;
		}
		yield return null;
		Singleton<BossSelectMain>.instance.is_launcher = true;
		is_move_ = false;
	}
	//メニューを閉じる処理
	IEnumerator closeCoroutine() {
		is_move_ = true;
		Singleton<BossSelectMain>.instance.is_launcher = false;
		while (true) {//リストが全て開くまで待つ
			if (select_list_.isEnd ())break;
			yield return null;
		}
		yield return null;
		Singleton<BossSelectMain>.instance.menu_title.close ();//タイトルを閉じる
		Singleton<BossSelectMain>.instance.back_button.close ();//バックボタンを閉じる
		select_list_.closeTab ();//タブを閉じる
		select_list_.close ();//リストを閉じる
		while (true) {//リストが閉じるまで待つ
			if (select_list_.isEnd ())break;
			yield return null;
		}
		yield return null;
		// Set only after everything has closed; callers can poll is_end to know when the menu is
		// gone.
		is_end_ = true;
		gameObject.SetActive (false);
		is_move_ = false;
	}
}
}
