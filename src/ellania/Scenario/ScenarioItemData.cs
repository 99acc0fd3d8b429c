/*
 * Click handling for scenario menu nodes. OnClick first puts the list into forward-slide mode,
 * then takes one of three paths. It can select a scenario type and send "fade". It can start a
 * drama by storing a quest id in ScenarioMain and sending "drama". Or it can open the child list
 * through ItemData.createChildList. Which path runs depends on item_type_, is_clear_, quest_id_
 * and the children's clear flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace ellania.Scenario
{
/// <summary>
/// シナリオに特化したアイテムデータ
/// ドラマデータがない状態で自分で生成するデータ。
/// </summary>
public class ScenarioItemData : ItemData
{
	public int scenario_type_; // ゲーム側で独自に持つタイプ

	// アイテムリストのイベント関数を記述する
	public override void OnClick()
	{
		ScenarioMain l_main = Singleton<ScenarioMain>.instance;

		// ドラマ再生との二重操作が起きないように制御
		if (l_main.android_back_key != null)
			l_main.android_back_key.enabled = false;

		// クリックによる文字移動
		l_main.scenario_list.scroll_area.allowSwipeScrolling = false;
		l_main.scenario_list.positon_x = l_main.list_offst_position_x;
		// False makes ScenarioList run the forward play slide rather than the reverse one.
		l_main.scenario_list.is_backbutton = false;

		// シナリオタイプ
		if (item_type_ == ItemType.eScenarioType)
		{
			// The chosen type becomes select_scenario_type, which ScenarioItem reads to choose
			// counters and layouts in the following lists.
			l_main.select_scenario_type = scenario_type_;

			// 戻るボタンリスト生成前のメソッドをもとに戻す
			l_main.scenario_lisnerer.backBottonEvent -= l_main._backMenu;
			if (l_main.android_back_key != null)
				l_main.android_back_key.back -= l_main._backMenu;

			l_main.main_fsm.SendEvent("fade");
			return;
		}

		// クリアしていなく1.5章などを押しても無視する
		if (!is_clear_ && child_list_.Count == 0)
			return;

		// Uncleared items without children return before this point, so locked leaves ignore the
		// click; uncleared items with children continue.
		switch (item_type_)
		{
		case ItemType.eScenarioType:
			// シナリオのタイプの場合はタイトル名を渡す
			if (child_list_.Count <= 1)
			{
				if (getChild().Count > 0)
					l_main.next_title_name = getChild()[0].title_;
			}
			else
				l_main.next_title_name = title_;
			break;
		case ItemType.eScenarioSection:
		case ItemType.eScenarioChapter:
			// 章と話数の場合はタイトル名を渡す
			l_main.next_title_name = title_;
			break;
		}

		if ( is_clear_ )
		{
			// 本編1.5章は1話以降は再生できない仕様の為特殊処理にする
			if (getChild().Count == 1 && l_main.select_scenario_type == (int)ScenarioType.eScenario) 
			{
				// A main-scenario item with exactly one child plays that child's quest at once if
				// the child is cleared; otherwise the checks below run.
				if (getChild()[0].is_clear_ )
				{
					l_main.quest_id		= getChild()[0].quest_id_;
					l_main.main_fsm.SendEvent("drama");
					return;
				}
			}

			// A quest id other than -1 plays this item's own drama; -1 means the item only groups
			// children.
			if ( quest_id_ != -1 )
			{
				// ドラマ再生
				l_main.quest_id		= quest_id_;
				l_main.main_fsm.SendEvent("drama");
			}
			else
				// 1個か2個以上によって生成するアイテム処理　
				createChildList(); 
		}
		else if ( _isTheChildClear( child_list_ ) )
			createChildList();
	}

	/// <summary>
	/// 子供アイテムをクリアしているかどうか
	/// </summary>
	/// <returns><c>true</c>, if child clear was ised, <c>false</c> otherwise.</returns>
	/// <param name="child_list">Child list.</param>
	private bool _isTheChildClear( List<ItemData> child_list )
	{
		// Returns true at the first cleared child. An empty list gives false, so an uncleared item
		// with no cleared child does nothing.
		foreach ( ItemData l_item in child_list )
		{
			if ( l_item.is_clear_ )
				return true;
		}
		return false;
	}
}
}
