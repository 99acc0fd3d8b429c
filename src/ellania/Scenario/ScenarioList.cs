/*
 * Scrollable list of scenario rows that spawns only the rows near the visible window. initialize
 * sets up a pool from the master ScenarioItem and must run before createItemList. createItemList
 * lays rows out top-down at y 0, -h, -2h and so on, spawns those near the window and places their
 * sliders. While enabled, Update watches the scroll parent's y and, when it changes, spawns rows
 * entering the window and despawns rows leaving it. slideListItems starts the staggered slide-in
 * or slide-back, IsSlideEnd and IsSlideWait report on the last row, and deleteItemList returns
 * everything to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Hashtable = System.Collections.Hashtable;
using PathologicalGames;
using System.Linq;

namespace ellania.Scenario
{
/// <summary>
/// シナリオ及び操作用アイテムを表示するリストビュー
/// </summary>
public class ScenarioList : MonoBehaviour 
{
	[SerializeField]
	private tk2dUIScrollableArea scroll_area_ = null;

	[SerializeField]
	private Transform area_parent_; //親のマスクをもったオブジェクト

	[SerializeField]
	private Transform offset_object_; //classic等のズレを補正するためのオブジェクト

	private SpawnPool spawn_pool_;

	private ScenarioItem spawn_master_object_; //親としてinspector上においたマスターアイテム

	private List<ItemData> item_list_; //itemdataのリスト

	private List<KeyValuePair<ScenarioItem,Transform>> item_object_list_; //リストアイテムとシーン上のリストアイテムをひも付けるリスト

	/// <summary>
	/// Margin in units beyond the visible window within which rows are still spawned and kept, so
	/// they exist before they scroll into view.
	/// </summary>
	[SerializeField]
	private int offset_ = 240; //描画しない箇所を事前に削減させる定数

	private float top_position_;

	/// <summary>
	/// Int value of the first item's ItemType; it indexes the master's row heights, so every row
	/// shares one height.
	/// </summary>
	private int item_type_;

	/// <summary>
	/// X offset for the next build; createItemList resets it to 0 after use.
	/// </summary>
	private float positon_x_; // 横にスライドする時型

	private bool is_backbutton_; // 戻るボタンを押したかどうか

	[SerializeField]
	private float move_diff_time_ = 0.1f;

	public List<ItemData> item_list
	{
		get { return item_list_; }
		set { item_list_ = value; }
	}

	public tk2dUIScrollableArea scroll_area
	{
		get
		{
			return scroll_area_;
		}
	}

	public float positon_x
	{
		get
		{
			return positon_x_;
		}
		set
		{
			positon_x_ = value;
		}
	}

	public bool is_backbutton
	{
		get
		{
			return is_backbutton_;
		}
		set
		{
			is_backbutton_ = value;
		}
	}

	public void initialize(ScenarioItem in_master_object)
	{
		//スプライトの初期化。
		//PrefabPoolに登録するとemptyGameObjectに実体を格納し、スプライトをspawnデータ化することができる。
		//spawnされたアイテムはアクティブな状態になっているので、非アクティブ化して管理すると描画負担を抑えられる。
		spawn_master_object_ = in_master_object;
		// The pool is named after the master's component type name, the same prefix _spawn uses in
		// row names.
		spawn_pool_ = PoolManager.Pools.Create(spawn_master_object_.GetType().Name);
		spawn_pool_.CreatePrefabPool(new PrefabPool(spawn_master_object_.transform));

		//リスト管理用の初期化
		item_object_list_ = new List<KeyValuePair<ScenarioItem,Transform>>();
	}

	/// <summary>
	/// 渡されたitemdataのリストをもとにビューに都合のいい配列にしてアイテムをビュー上に生成する処理
	/// </summary>
	/// <param name="in_list">In list.</param>
	public void createItemList(List<ItemData> in_list)
	{
		// Turns Update on. The list must not be empty, since its first item picks the row height.
		enabled = true;
		item_list_ = in_list;

		// itemタイプで行補正を入れる。
		item_type_ = (int)in_list[0].item_type_;
		float l_height = spawn_master_object_.getItemHeight(item_type_); 
		// Content height is row height times count, for example 100 × 5 = 500. If that fits the
		// visible area, the offset object is raised by half the span from first to last row (100 ×
		// 4 / 2 = 200), so rows at 0 to -400 sit centred on 0, and scrolling is turned off.
		// Otherwise the offset object goes to y 300 and scrolling stays on.
		float l_line = l_height * in_list.Count;

		// ScenarioItemの高さを取得して行数をかける
		if ( scroll_area_.VisibleAreaLength > l_line )
		{
			// スライドをさせない処理
			// キャラクター表示済みの場合はスライドさせないと真ん中に寄らない
			offset_object_.localPosition = new Vector3( positon_x_, l_height * ( (float)in_list.Count - 1 ) / 2,-1 );
			scroll_area_.enabled = false;
		}
		else
		{
			offset_object_.localPosition = new Vector3( positon_x_, 300f ,-1 );
			scroll_area_.enabled = true;
		}
		// Resets the scroll to the start and gives the scroll area the full content length.
		scroll_area_.Value = 0;
		scroll_area_.ContentLength = l_line;

		// The parent's y, negated, is the scroll top that _spawn and Update measure against.
		top_position_ = -area_parent_.localPosition.y;
		_spawn( top_position_ );

		// Every tracked row is placed for the coming slide: at its end position when going back,
		// at its start position when going forward.
		foreach ( var l_sluder in item_object_list_ )
		{
			if (is_backbutton_)
				// 戻り演出
				l_sluder.Key.slider.endPos();
			else
				//初期化
				l_sluder.Key.slider.iniPos();
		}

		// Rows spawned later by scrolling use x 0 minus the offset object's x.
		positon_x_ = 0;
	}

	/// <summary>
	/// 生成しているアイテムリストをスライドさせる処理
	/// </summary>
	public void slideListItems()
	{
		// Sorting by data index makes each row's delay follow its place in the list and puts the
		// highest index last, the row IsSlideEnd and IsSlideWait check.
		item_object_list_.Sort( ( a,b ) => { return a.Key.index - b.Key.index;});

		// The delay grows with position: with move_diff_time_ 0.1, rows get 0, 0.1, 0.2 and so on.
		// Inactive rows get a delay but are not started.
		foreach ( var l_value in item_object_list_.Select( ( value,index ) => { return  new {value,index}; } ) )
		{
			// createItemListにおいて初期化されるのを待っている
			l_value.value.Key.slider.move_offest_time = l_value.index * move_diff_time_;

			if (l_value.value.Value.gameObject.activeSelf )
			{
				if (!is_backbutton_)
					//スクロールの演出開始
					l_value.value.Key.slider.play();
				else
					//スクロールを戻す演出
					l_value.value.Key.slider.reves();
			}
		}
	}

	public bool IsSlideEnd()
	{
		// Only the last entry is checked, which after slideListItems' sort has the longest delay;
		// the list must not be empty.
		Slider.SlideState l_last_state = item_object_list_[item_object_list_.Count - 1].Key.slider.getState();

		if ( l_last_state == Slider.SlideState.eReversStop || l_last_state == Slider.SlideState.eSlideStop )
		{
			return true;
		}
		return false;
	}

	public bool IsSlideWait()
	{
		Slider.SlideState l_last_state = item_object_list_[item_object_list_.Count - 1].Key.slider.getState();

		if ( l_last_state == Slider.SlideState.eSlideWait )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// アイテムの削除
	/// </summary>
	public void deleteItemList()
	{
		// Disabling stops Update from spawning rows while no list is shown.
		enabled = false;

		item_object_list_.Clear();
		spawn_pool_.DespawnAll();
	}

	/// <summary>
	/// 初期状態では更新を止めておく
	/// </summary>
	void Awake()
	{
		// 親の設定自体が行われるまで呼ばれないようにする
		enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
		
		// itemの管理用プロパティがtop_point_とアイテムの位置を管理しているtop_point_に差がある場合
		// 入力を検知してitemを追加、違いを補正するReflesh。
		float l_area = -area_parent_.localPosition.y;
		// The scroll area moves area_parent_, so a changed y means scrolling. New rows are spawned
		// before rows that left the window are despawned.
		if ( top_position_ != l_area )
		{
			top_position_ = l_area;
			_spawn( top_position_ );			
			_reflesh( top_position_ );
		}
	}

	#region itemlist functions
	/// <summary>
	/// 画面に表示するリストを生成する
	/// </summary>
	/// <param name="top_position">Top position.</param>
	private void _spawn( float in_top_position )
	{
		// Walks from y 0 downward, one row height per item.
		float l_sum_of_height = 0;
		for ( int i_item_count = 0; i_item_count < item_list_.Count; ++i_item_count )
		{
			// Row names are the type name plus a three-digit index, for example ScenarioItem007,
			// and serve as the identity _checkIdentical matches on.
			string l_id = spawn_master_object_.GetType().Name + i_item_count.ToString("D3");

			//この行が表示範囲内に入っているか
			if (l_sum_of_height <= in_top_position + spawn_master_object_.getItemHeight(item_type_) + offset_ 
				&& false == _checkIdentical(l_id))
			{
				//入っていない場合
				if (l_sum_of_height < in_top_position - scroll_area_.VisibleAreaLength - offset_)
					break;

				// With top -500, height 100, offset 240 and visible length 600, rows from y -160
				// down to -1340 are spawned. The first row below -1340 ends the loop, because
				// every later row is lower still.
				Transform l_spawnObject;
				l_spawnObject = spawn_pool_.Spawn(spawn_master_object_.name);
				l_spawnObject.parent = area_parent_;
				l_spawnObject.gameObject.layer = area_parent_.gameObject.layer;
				l_spawnObject.SetLayerAllChildren(area_parent_.gameObject.layer);
				l_spawnObject.name = l_id;
				// Right after createItemList both x values are equal, so the first rows spawn at x
				// 0.
				l_spawnObject.localPosition = new Vector3(positon_x_ - offset_object_.transform.localPosition.x ,l_sum_of_height, 0);
				// スライド用に追加
				ScenarioItem l_scenario_item = l_spawnObject.GetComponent<ScenarioItem>();
				// Binding the data resets the pooled row's visuals; the slider's start point is
				// the row's own y.
				l_scenario_item.setItem(item_list_[i_item_count]);
				l_scenario_item.slider.initialization_point = new Vector3( area_parent_.localPosition.x , l_sum_of_height );
				l_scenario_item.slider.waitState(1);

				// Rows already tracked are skipped by name, not rebound, so showing different data
				// relies on deleteItemList having emptied the list first.
				item_object_list_.Add(	new KeyValuePair<ScenarioItem, Transform>( l_scenario_item, l_spawnObject ) );
			}
			l_sum_of_height -= spawn_master_object_.getItemHeight(item_type_);
		}
	}

	/// <summary>
	/// 画面に表示するリストを更新する
	/// </summary>
	/// <returns>The reflesh.</returns>
	/// <param name="in_top_position">In top position.</param>
	private void _reflesh( float in_top_position ) 
	{
		// 一時保管用のリスト
		List<KeyValuePair<ScenarioItem,Transform>> l_erase = new List<KeyValuePair<ScenarioItem, Transform>>();

		// A row is dropped when it lies above top plus one row height plus offset_, or below the
		// window's bottom minus offset_, the same bounds _spawn uses. Removal waits for the second
		// loop because the list cannot change while it is being enumerated.
		foreach (var l_row in item_object_list_)
		{
			//この行が表示範囲内に入っているか
			if (in_top_position + spawn_master_object_.getItemHeight(item_type_) < l_row.Value.localPosition.y - offset_)
				l_erase.Add(l_row);
			
			if (l_row.Value.localPosition.y < in_top_position - scroll_area_.VisibleAreaLength - offset_ )
				l_erase.Add(l_row);
		}
		
		foreach ( var l_row in l_erase )
		{
			// Despawn returns the row to the pool, so _spawn can reuse it.
			spawn_pool_.Despawn( l_row.Value );
			item_object_list_.Remove(l_row);
		}

	}

	/// <summary>
	/// 追加するアイテムの名前が同名のアイテムがあるかの確認
	/// </summary>
	/// <returns>The identical.</returns>
	/// <param name="in_name">In name.</param>
	private bool _checkIdentical(string in_name)
	{
		// Linear scan of the tracked rows by name.
		foreach ( var l_object in item_object_list_ )
		{
			if ( l_object.Value.name.Equals( in_name ) )
				return true;
		}
		return false;
	}

	#endregion
}
}
