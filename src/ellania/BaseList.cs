/*
 * Shows a long list inside a tk2d scrollable area by spawning only the items whose rows lie near
 * the visible window, using a PoolManager SpawnPool and a grid of column_ columns. initialize must
 * run first to create the pool for the template item. createItemList then sets the content length
 * and scrollbar and spawns the first visible rows. While the component is enabled, Update watches
 * the parent's y position; when it changes, newly reached rows are spawned and rows that left the
 * window are despawned. Each spawned object is tracked with its item and named by type name plus a
 * three-digit index, so no row is spawned twice.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

namespace ellania
{
    //=============================================================================
    /// <summary>
    /// リストです
    /// </summary>
    //=============================================================================
    public class BaseList<Item> : MonoBehaviour
    {
        //=============================================================================
        // ■private 変数

        /// <summary>
        /// スクロールエリア
        /// </summary>
        [SerializeField]
        private tk2dUIScrollableArea scroll_area_;
        /// <summary>
        /// プールの親
        /// </summary>
        [SerializeField]
        private Transform area_parent_;
        /// <summary>
        /// 列
        /// </summary>
        [SerializeField]
        private int column_ = 1;
        /// <summary>
        /// スクロールバーのリサイズの為のスクリプト
        /// </summary>
        [SerializeField]
        private Menu.ScrollbarResize scrollbar_resize_;
        /// <summary>
        /// オブジェクトのX軸の開始座標
        /// </summary>
        [SerializeField]
        private float offset_x_;
        /// <summary>
        /// オブジェクトのY軸の開始座標
        /// </summary>
        [SerializeField]
        private float offset_y_;
        /// <summary>
        /// スポーンプール
        /// </summary>
        private SpawnPool spawn_pool_;
        /// <summary>
        /// スポーンのマスターオブジェクト
        /// </summary>
        private BaseItem<Item> spawn_master_object_;
        /// <summary>
        /// アイテムリスト
        /// </summary>
        private List<Item> item_list_;
        /// <summary>
        /// プールされたアイテムリスト
        /// </summary>
        private List<KeyValuePair<Item, Transform>> item_object_list_;
        /// <summary>
        /// リストの上部座標
        /// </summary>
        private float top_position_;

        //=============================================================================
        // ■public

        /// <summary>
        /// アイテムリスト
        /// </summary>
        public List<Item> item_list 
        {
            set { item_list_ = value; }
            get { return item_list_; }
        }
        /// <summary>
        /// プールされたアイテムリスト
        /// </summary>
        public List<KeyValuePair<Item, Transform>> item_object_list
        {
            get { return item_object_list_; }
        }
        /// <summary>
        /// スクロールエリアのスクリプト
        /// </summary>
        public tk2dUIScrollableArea scroll_area 
        {
            get { return scroll_area_; }
        }
        
        /// <summary>
        /// 生成するオブジェクト
        /// </summary>
        /// <param name="in_master_object">オブジェクトの原本</param>
        public void initialize<T>(T in_master_object) where T : BaseItem<Item>
        {
            // スポーンプールの登録
            spawn_master_object_ = in_master_object;
            // The pool takes the name of the master object's concrete type, and the master's
            // transform is registered as its only prefab.
            spawn_pool_ = PoolManager.Pools.Create(spawn_master_object_.GetType().Name);
            spawn_pool_.CreatePrefabPool(new PrefabPool(spawn_master_object_.transform));

            item_object_list_ = new List<KeyValuePair<Item, Transform>>();
        }

        /// <summary>
        /// リストの生成
        /// </summary>
        /// <param name="in_list">アイテムリスト</param>
        public void createItemList(List<Item> in_list)
        {
            enabled = true;

            item_list_ = in_list;

            // The row count is (count-1)/column_+1, which is ceiling division: 7 items in 3
            // columns gives 2+1=3 rows times the item height. An empty list gives 0+1, one row,
            // because integer division truncates toward zero.
            float len = spawn_master_object_.getHeight() * ((in_list.Count - 1) / column_ + 1);
            scroll_area_.Value = 0.0f; // 0.0fに設定しないとバーが伸びた状態になるためここで0を設定
            scroll_area_.ContentLength = len;
            if( scrollbar_resize_ != null )
            {
                scrollbar_resize_.ResizeScrollBar(scroll_area_);
            }
            else
            {
                Debug.LogWarning("scrollbar_resize_ is null");
            }

            // スクロールエリアに入る上部分座標
            top_position_ = -area_parent_.localPosition.y;

            // リストのスポーン
            _spawn(top_position_);
        }
        /// <summary>
        /// リストの削除
        /// </summary>
        public void deleteItemList()
        {
            enabled = false;
            // The tracking list is cleared and all pooled objects are despawned before the items
            // themselves are cleared.
            item_object_list_.Clear();
            spawn_pool_.DespawnAll();

            if( item_list != null )
            {
                item_list_.Clear();
            }
        }

        // ■MonoBehaviourメソッド
        void Awake()
        {
            // Update stays off until createItemList enables it, so it never runs before a list
            // exists.
            enabled = false;
        }
        void Update()
        {
            // Scrolling moves the parent, so its negated y serves as the current scroll offset.
            float top_position = -area_parent_.localPosition.y;
            // This is an exact float comparison, so spawning and refreshing run only on frames
            // where the list actually moved.
            if (top_position_ != top_position)
            {
                top_position_ = top_position;

                // リストのスポーン
                _spawn(top_position_);

                // オブジェクトのリフレッシュ
                _reflesh(top_position_);
            }
        }

        // ■private メソッド
        /// <summary>
        /// スポーンする
        /// </summary>
        /// <param name="in_top_position">スポーン設定に使うY軸の値</param>
        private void _spawn(float in_top_position)
        {
            // The loop walks every item and lays out the grid from the offsets. x and y advance
            // even for skipped items, so each index always maps to the same cell.
            float x = offset_x_;
            float y = offset_y_;
            int column = 0;

            for (int i = 0; i < item_list_.Count; i++)
            {
                // Index 7 becomes the type name plus "007". Indices of 1000 or more produce four
                // or more digits.
                string name = spawn_master_object_.GetType().Name + i.ToString("D3");

                // Rows more than one item height above the current top are skipped.
                if (y <= in_top_position - offset_y_ + spawn_master_object_.getHeight())
                {
                    if (!_checkIdentical(name))
                    {
                        // offset_y_の調整 これが無いと上からのスポーンで描画が上部で終わってしまう
                        if (y - offset_y_ < in_top_position - scroll_area_.VisibleAreaLength + offset_y_)
                        {
                            // Rows only get lower as the loop goes on, so the first row below the
                            // visible window's bottom ends the loop.
                            break;
                        }

                        Transform spawn_object = spawn_pool_.Spawn(spawn_master_object_.name);
                        spawn_object.parent = area_parent_;
                        spawn_object.gameObject.layer = area_parent_.gameObject.layer;
                        spawn_object.SetLayerAllChildren(area_parent_.gameObject.layer);
                        spawn_object.name = name;
                        
                        spawn_object.localPosition = new Vector3(x, y, 0);

                        BaseItem<Item> base_Item = spawn_object.GetComponent<BaseItem<Item>>();
                        // The spawned item receives the list's GameObject as owner before its data
                        // is set.
                        base_Item.owner = this.gameObject;
                        base_Item.setItem(item_list_[i]);
                        // Recording the pair lets _checkIdentical find it by name and _reflesh
                        // despawn it later.
                        item_object_list_.Add(new KeyValuePair<Item, Transform>(item_list_[i], spawn_object));
                    }
                }
                // The column counter wraps at column_. With 3 columns, x goes offset_x_, +width,
                // +width, and then y drops by one height and x resets.
                ++column;
                if (column >= column_)
                {
                    column = 0;
                    y -= spawn_master_object_.getHeight();
                    x = offset_x_;
                }
                else
                {
                    x += spawn_master_object_.getWidth();
                }
            }
        }

        /// <summary>
        /// オブジェクトのリフレッシュ
        /// </summary>
        /// <param name="in_top_position">リフレッシュ位置設定に使うY軸の値</param>
        private void _reflesh(float in_top_position)
        {
            // Pairs are collected first because removing from item_object_list_ during its own
            // foreach would throw.
            List<KeyValuePair<Item, Transform>> object_list = new List<KeyValuePair<Item, Transform>>();
            foreach (KeyValuePair<Item, Transform> item_object in item_object_list_)
            {
                // This selects objects that sit more than one item height above the window's top.
                if (in_top_position - offset_y_ + spawn_master_object_.getHeight() < item_object.Value.localPosition.y - offset_y_)
                {
                    object_list.Add(item_object);
                }

                // This selects objects that sit below the bottom of the visible window.
                if (item_object.Value.localPosition.y - offset_y_ < in_top_position + offset_y_ - scroll_area_.VisibleAreaLength)
                {
                    object_list.Add(item_object);
                }
            }

            foreach (KeyValuePair<Item, Transform> destroy_object in object_list)
            {
                spawn_pool_.Despawn(destroy_object.Value);
                // Removal matches on KeyValuePair equality, which compares both the item and the
                // transform.
                item_object_list_.Remove(destroy_object);
            }
        }

        /// <summary>
        /// 同名オブジェクトのチェック
        /// </summary>
        /// <param name="in_name">オブジェクト名</param>
        /// <returns>結果</returns>
        private bool _checkIdentical(string in_name)
        {
            // This is a linear scan by object name over every tracked pair, run once per candidate
            // row in _spawn.
            foreach (KeyValuePair<Item, Transform> item_object in item_object_list_)
            {
                if (item_object.Value.name.Equals(in_name))
                {
                    return true;
                }
            }
            return false;
        }
    };
}
