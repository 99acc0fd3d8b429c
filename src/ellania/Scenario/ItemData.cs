/*
 * Abstract node of the scenario menu tree, built on ListData's parent and child links. Subclasses
 * decide what a click does. The shared helpers move between list levels by handing a child list to
 * ScenarioMain.createChildList, which stores it and sends "slider" to the main FSM. Going deeper
 * subscribes this node's OnBack to the listener's back event. OnBack removes it, redraws the
 * parent's sibling list and subscribes the OnBack of the next level up, so each back press climbs
 * one level.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Scenario
{
/// <summary>
/// ScenarioItemDataとScenarioInformationItemData保持する親クラス
/// ItemDataは親クラスを持っている
/// </summary>
public abstract class ItemData : ListData
{
	public string title_; // アイテムリストに表示される文字列
	public bool is_clear_; // クリア済みかどうか
	/// <summary>
	/// Cast to int, the first item's type picks the row height in ScenarioList.createItemList.
	/// </summary>
	public ItemType item_type_; // ListDataでのタイプ。基本、サーバーから受信するタイプと同じだが、話数だけ要素の数でタイプが変化。
	public List<int> drama_id_list_ = new List<int>(); // 話数クエストでのドラマのIDのリストを保持。
	/// <summary>
	/// -1 means the item has no drama of its own; ScenarioItemData.OnClick then opens its children
	/// instead of sending "drama".
	/// </summary>
	public int quest_id_ = -1; // 話数クエストでの場合ドラマ再生の前に返信を持つ

	/// <summary>
	/// アイテムクリック時に呼ばれる関数
	/// 通常防衛戦が始まるとき、ドラマが始まるとき、説明(インフォメーション)の演出が始まるときなど、
	/// 操作や演出が決まっているアイテム、シナリオ、お知らせ、パックなどのアイテムリストのそれぞれの演出開始時に呼ばれる関数
	/// 選択したアイテムを戻るとき用に親情報を持たせる等の処理を行う。
	/// </summary>
	public abstract void OnClick();

	/// <summary>
	/// 戻るボタンクリック時に呼ばれる処理
	/// </summary>
	public void OnBack()
	{
		ScenarioMain l_main = Singleton<ScenarioMain>.instance;
		ScenarioList l_list = Singleton<ScenarioMain>.instance.scenario_list;
		ScenarioLisnerer l_lisnerer = Singleton<ScenarioMain>.instance.scenario_lisnerer;

		// 戻るボタンのイベントを一時的に無効化
		if (l_main.android_back_key != null)
			l_main.android_back_key.enabled = false;

		// Reverse-slide setup: the slide start x becomes list_offst_position_x, and is_backbutton
		// true makes ScenarioList use endPos and reves instead of iniPos and play.
		l_list.positon_x = l_main.list_offst_position_x;
		l_list.scroll_area.allowSwipeScrolling = false;
		l_list.is_backbutton = true;

		// Both handlers come off first, so the event never piles up duplicates; exactly one
		// handler for the next level up is added again below.
		l_lisnerer.backBottonEvent -= OnBack;
		l_lisnerer.backBottonEvent -= l_main._backMenu;

		if (l_main.android_back_key != null)
			l_main.android_back_key.back -= OnBack;

		// Except for eScenarioType, the grandparent must exist, because its first child's title is
		// read before the null check further down.
		ListData l_create_list_data = parent_.parent_;

		if (item_type_ == ItemType.eScenarioSection)
		{
			l_main.next_title_name = l_create_list_data.getChild()[0].title_;
			l_main.createChildList(parent_.getChild());
		}
		else
		{
			if (item_type_ == ItemType.eScenarioType)
			{
				l_main.next_title_name = scenario_title_;
				// At the top-level type list the next back press goes to _backMenu, which sends
				// "Back" to the main FSM.
				l_lisnerer.backBottonEvent += l_main._backMenu;
			}
			else
				l_main.next_title_name = l_create_list_data.getChild()[0].title_;

			l_main.createChildList(parent_.getChild());
		}

		if (l_create_list_data != null)
		{
			Debug.Log("********** create_list_data != null ************");

			// Subscribes the OnBack of the grandparent's child at the parent's index, so the
			// following back press climbs another level.
			l_lisnerer.backBottonEvent += l_create_list_data.getChild()[parent_.index_].OnBack;

		}
	}
	
	/// <summary>
	/// 子データを持つ親クラスで1つではなく1つは内部処理的に親クラスにして2つ以上の場合は子クラスをリストビューに送る
	/// </summary>
	protected void createChildList()
	{
		if (child_list_.Count == 0)
		{
			Debug.LogError("***** Error child_list element empty is Impossible ****");
			// With no children, it returns before the back handler is added, so the level does not
			// change.
			return;
		}

		ScenarioMain l_main = Singleton<ScenarioMain>.instance;
		l_main.scenario_lisnerer.backBottonEvent += OnBack;

		// シナリオの話のアイテム生成
		if (item_type_ == ItemType.eScenarioType && child_list_.Count <= 1)
		{
			// A scenario type with at most one child skips that level; for example, a type holding
			// one section shows that section's chapters directly.
			l_main.createChildList(getChild()[0].getChild());
			return;
		}
		l_main.createChildList(getChild());
	}

	/// <summary>
	/// シナリオタイトルの保持するために必要な変数
	/// </summary>
	private string scenario_title_ = "シナリオ";
}
}
