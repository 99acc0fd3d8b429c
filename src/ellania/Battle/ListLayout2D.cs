/*
 * Shows long lists as a grid by reusing a fixed pool of prefab instances sized to the visible
 * area. Initialize creates the pool once. SetDataList stores the data, computes the content size
 * and clears the shown cells, and SetVisibleOffset, called by a scroll view, flags a refresh. On
 * the next Update, UpdateList finds the visible window and calls the subclass's SetData only for
 * cells that entered it, mapping each cell to a pool object by row and column modulo the pool
 * size. first_axis_count_ items fill along first_axis_ before the next row begins.
 */
using UnityEngine;

namespace ellania.Battle
{
/// <summary>
/// リスト2軸レイアウトのベースクラス
/// </summary>
public class ListLayout2DBase : MonoBehaviour
{
    /// <summary>
    /// 軸
    /// </summary>
    public enum Axis
    {
        /// <summary>
        /// X軸
        /// </summary>
        X,
        
        /// <summary>
        /// Y軸
        /// </summary>
        Y
    };
}

/// <summary>
/// リスト2軸レイアウト
/// </summary>
/// ComponentTypeはデータを設定するComponentです。
/// DataTypeはセットするデータです。
public abstract class ListLayout2D<ComponentType, DataType> : ListLayout2DBase where ComponentType : UnityEngine.Component
{
    /// <summary>
    /// 更新
    /// </summary>
    /// This method should be called when the UI objects change by monobehaviour.
    /// componentとdataを指定してUIを更新します。
    /// @param component : component that set data.
    /// @param data : set data.
    public abstract void SetData( ComponentType component, DataType data );

    /// <summary>
    /// 初期化
    /// </summary>
    /// This method should be called when just started.
    /// 開始時に一度だけ呼び出してください。
    public void Initialize()
    {
        // Counts and indices use absolute sizes, while positions use the signed prefab_size_, so a
        // negative size lays items out toward negative coordinates.
        abs_prefab_size_ = new Vector2 ( Mathf.Abs ( prefab_size_.x ), Mathf.Abs ( prefab_size_.y ) );
        
        // Allows one more cell than fits, so a partly scrolled row is still covered. Example: area
        // 300 and prefab 100 give 1 + floor(399 / 100) = 4.
        int first_axis_count    = ( 1 + Mathf.FloorToInt( ( visible_area_size_.x + abs_prefab_size_.x - 1.0f ) / abs_prefab_size_.x ) );
        int second_axis_count   = ( 1 + Mathf.FloorToInt( ( visible_area_size_.y + abs_prefab_size_.y - 1.0f ) / abs_prefab_size_.y ) );
        // The count along the first axis is capped at first_axis_count_, since the content never
        // has more cells in that direction. After this, object_first_axis_count_ always refers to
        // the first axis.
        if ( first_axis_ == Axis.X )
        {
            if ( first_axis_count > first_axis_count_ )
            {
                first_axis_count = first_axis_count_;
            }
            object_first_axis_count_ = first_axis_count;
            object_second_axis_count_ = second_axis_count;
        }
        else
        {
            if ( second_axis_count > first_axis_count_ )
            {
                second_axis_count = first_axis_count_;
            }
            object_first_axis_count_ = second_axis_count;
            object_second_axis_count_ = first_axis_count;
        }
        
        // The pool size is fixed here, and data lists of any length set later reuse these objects.
        int object_count    = object_first_axis_count_ * object_second_axis_count_;
        object_list_        = new Transform[object_count];
        component_list_     = new ComponentType[object_count];
        
        Transform this_transform = base.transform;
        for ( int i = 0; i < object_count; ++ i )
        {
            // The copies start inactive until UpdateList gives them data; component_list_ holds
            // the ComponentType found on each copy's root.
            var obj = Object.Instantiate ( prefab_ ) as GameObject;
            obj.name = prefab_.name + i;
            obj.SetActive ( false );
            var transform = obj.transform;
            transform.parent = this_transform;
            object_list_[i] = transform;
            component_list_[i] = obj.GetComponent<ComponentType>();
        }
    }
    
    /// <summary>
    /// データリストを設定
    /// </summary>
    /// Set the array of the set data.
    /// セットするデータの配列を設定します。
    /// <param name="data_list">set data.</param>
    public void SetDataList( DataType[] data_list )
    {
        // Initialize must have run first, since ClearCache walks object_list_.
        data_list_ = data_list;
        
        int len                         = data_list_.Length;
        // Example with first_axis_count_ 2: 7 items give 2 cells along the first axis and (7 + 1)
        // / 2 = 4 along the second. One item gives 1 and 1, and an empty array gives 0 and 0.
        content_first_axis_count_       = ( len < first_axis_count_ ) ? len : first_axis_count_;
        content_second_axis_count_      = ( len + first_axis_count_ - 1 ) / first_axis_count_;
        
        if ( first_axis_ == Axis.X )
        {
            // content_size_ is in absolute units, so a scroll view can size its area from it
            // whatever the sign of prefab_size_.
            content_size_ = new Vector2 ( abs_prefab_size_.x * content_first_axis_count_, abs_prefab_size_.y * content_second_axis_count_ );
        }
        else
        {
            content_size_ = new Vector2 ( abs_prefab_size_.x * content_second_axis_count_, abs_prefab_size_.y * content_first_axis_count_ );
        }
        // Forces every cell to be rebuilt on the next Update.
        ClearCache ();
    }
    
    /// <summary>
    /// 可視オフセットを設定
    /// </summary>
    /// This method need be called by scroll view.
    /// スクロールビューによって呼び出して下さい。
    /// <param name="offset">offset.</param>
    public void SetVisibleOffset( Vector2 offset )
    {
        visible_offset_ = offset;
        // The work waits for Update, so several offset changes in one frame cost a single
        // UpdateList.
        update_ = true;
    }
    
    /// <summary>
    /// プロパティ：中身のサイズ
    /// </summary>
    /// In order to determine the size of the scrollview area.
    /// スクロールビューの領域のサイズの決定のために使用してください。
    public Vector2 content_size
    {
        get { return content_size_; }
    }
    
    /// <summary>
    /// 使用するプレハブのサイズ
    /// </summary>
    [SerializeField]
    private Vector2 prefab_size_ = Vector2.zero;
    private Vector2 abs_prefab_size_ = Vector2.zero;
    
    /// <summary>
    /// 使用するプレハブ
    /// </summary>
    [SerializeField]
    private GameObject prefab_ = null;

    /// <summary>
    /// 表示する軸
    /// </summary>
    [SerializeField]
    private Axis first_axis_ = ListLayout2DBase.Axis.X;
    
    /// <summary>
    /// 表示する軸の数
    /// </summary>
    [SerializeField]
    private int first_axis_count_ = 2;
    
    /// <summary>
    /// 可視領域のサイズ
    /// </summary>
    [SerializeField]
    private Vector2 visible_area_size_ = Vector2.zero;
    
    /// <summary>
    /// 中身のサイズ
    /// </summary>
    private Vector2 content_size_ = Vector2.zero;
    
    /// <summary>
    /// 可視領域オフセット
    /// </summary>
    private Vector2 visible_offset_ = Vector2.zero;
    
    /// <summary>
    /// 表示するオブジェクトの数
    /// </summary>
    private int object_first_axis_count_ = 0;
    private int object_second_axis_count_ = 0;

    /// <summary>
    /// リスト
    /// </summary>
    private Transform[] object_list_ = null;
    private ComponentType[] component_list_ = null;
    private DataType[] data_list_ = null;
    
    /// <summary>
    /// 中身のオブジェクトの数
    /// </summary>
    private int content_first_axis_count_ = 0;
    private int content_second_axis_count_ = 0;
    
    /// <summary>
    /// 現在の可視領域の開始位置
    /// </summary>
    private int visible_first_axis_index_ = -1;
    /// <summary>
    /// A value of -1 means nothing is shown yet.
    /// </summary>
    private int visible_second_axis_index_ = -1;

    /// <summary>
    /// リストの更新が必要か
    /// </summary>
    private bool update_ = false;

    /// <summary>
    /// 描画キャッシュを削除する
    /// </summary>
    public void ClearCache()
    {
        update_ = true;
        
        // Resetting to -1 makes the next UpdateList see no previous window, so every visible cell
        // gets SetData again.
        visible_first_axis_index_ = -1;
        visible_second_axis_index_ = -1;
        for ( int i = 0; i < object_list_.Length; ++ i )
        {
            object_list_[i].gameObject.SetActive ( false );
        }
    }
    
    /// <summary>
    /// リストの更新
    /// </summary>
    /// Update the object of near.
    /// 近くのオブジェクトの更新を行います。
    public void UpdateList()
    {
        update_ = false;
        
        // There is nothing to show before SetDataList has been called.
        if ( data_list_ == null )
        {
            return;
        }
        
        // 
        // 使用するオブジェクトの位置を計算します。
        // 
        Vector2 abs_visible_offset = new Vector2 ( Mathf.Abs ( visible_offset_.x ), Mathf.Abs ( visible_offset_.y ) );
        // Offsets are taken as absolute values, so scrolling toward negative coordinates maps to
        // the same cell indices.
        int first_axis_index    = Mathf.FloorToInt ( abs_visible_offset.x / abs_prefab_size_.x );
        int second_axis_index   = Mathf.FloorToInt ( abs_visible_offset.y / abs_prefab_size_.y );
        int begin_first_axis_index;
        int begin_second_axis_index;
        // The offset comes in x and y, but the window is tracked along the first and second axes,
        // so the two indices swap when first_axis_ is Y.
        if ( first_axis_ == Axis.X )
        {
            begin_first_axis_index = first_axis_index;
            begin_second_axis_index = second_axis_index;
        }
        else
        {
            begin_first_axis_index = second_axis_index;
            begin_second_axis_index = first_axis_index;
        }
        // The start is pulled back so the pool stays inside the content, then floored at 0 when
        // the content is smaller than the pool. Example: 4 content rows, a pool of 3 and offset
        // row 3 give start row 1.
        if ( begin_first_axis_index + object_first_axis_count_ > content_first_axis_count_ )
        {
            begin_first_axis_index = content_first_axis_count_ - object_first_axis_count_;
        }
        if ( begin_first_axis_index < 0 )
        {
            begin_first_axis_index = 0;
        }
        if ( begin_second_axis_index + object_second_axis_count_ > content_second_axis_count_ )
        {
            begin_second_axis_index = content_second_axis_count_ - object_second_axis_count_;
        }
        if ( begin_second_axis_index < 0 )
        {
            begin_second_axis_index = 0;
        }
        
        // 可視領域が変わった時だけ更新します。
        if ( visible_first_axis_index_ != begin_first_axis_index ||
             visible_second_axis_index_ != begin_second_axis_index )
        {
            // The end index is exclusive and limited to the content, so a short list fills fewer
            // cells than the pool holds.
            int end_first_axis_index = begin_first_axis_index + object_first_axis_count_;
            if ( end_first_axis_index > content_first_axis_count_ )
            {
                end_first_axis_index = content_first_axis_count_;
            }
            int end_second_axis_index = begin_second_axis_index + object_second_axis_count_;
            if ( end_second_axis_index > content_second_axis_count_ )
            {
                end_second_axis_index = content_second_axis_count_;
            }
            
            // With no previous window, the previous start is placed at the content end, outside
            // every real cell, so all cells count as new.
            int previos_begin_first_axis_index = ( visible_first_axis_index_ >= 0 ) ? visible_first_axis_index_ : content_first_axis_count_;
            int previos_begin_second_axis_index = ( visible_second_axis_index_ >= 0 ) ? visible_second_axis_index_ : content_second_axis_count_;
            int previos_end_first_axis_index = previos_begin_first_axis_index + object_first_axis_count_;
            int previos_end_second_axis_index = previos_begin_second_axis_index + object_second_axis_count_;
            
            int data_count          = data_list_.Length;
            // The data index is the row times first_axis_count_ plus the column.
            int data_index_second   = begin_second_axis_index * first_axis_count_ + begin_first_axis_index;
            // Pool slots are picked by index modulo the pool dimension, so a cell keeps the same
            // pool object while it stays in view. Example with a 4-row pool: moving the start from
            // row 1 to row 2 gives row 5 the slot that row 1 held.
            int list_index_second   = begin_second_axis_index % object_second_axis_count_;
            int list_index_first_temp = begin_first_axis_index % object_first_axis_count_;
            for ( int loop_second_index = begin_second_axis_index; loop_second_index < end_second_axis_index; ++ loop_second_index )
            {
                int data_index_first    = data_index_second;
                int list_index_first    = list_index_first_temp;
                for ( int loop_first_index = begin_first_axis_index; loop_first_index < end_first_axis_index; ++ loop_first_index )
                {
                    // Cells also inside the previous window are skipped, because their pool
                    // objects already show this data at this position.
                    int list_index = list_index_second * object_first_axis_count_ + list_index_first;
                    
                    // 更新してもしなくても良い領域はスキップ
                    if ( loop_first_index < previos_begin_first_axis_index ||
                         loop_first_index >= previos_end_first_axis_index ||
                         loop_second_index < previos_begin_second_axis_index ||
                         loop_second_index >= previos_end_second_axis_index )
                    {
                        // データが存在しないならオブジェクトを非表示
                        if ( data_index_first >= data_count )
                        {
                            // Cells past the end of the data, such as the tail of the last row,
                            // are hidden.
                            object_list_[list_index].gameObject.SetActive ( false );
                        }
                        else
                        {
                            // データを設定
                            object_list_[list_index].gameObject.SetActive ( true );
                            
                            // 位置を更新
                            Vector3 local_position;
                            if ( first_axis_ == Axis.X )
                            {
                                // Positions come from the cell's grid index, so each cell sits in
                                // its place whichever pool object shows it.
                                local_position = new Vector3 ( prefab_size_.x * loop_first_index, prefab_size_.y * loop_second_index, 0.0f );
                            }
                            else
                            {
                                local_position = new Vector3 ( prefab_size_.x * loop_second_index, prefab_size_.y * loop_first_index, 0.0f );
                            }
                            object_list_[list_index].localPosition = local_position;
                            
                            // 内容を更新
                            SetData( component_list_[list_index], data_list_[data_index_first] );
                        }
                    }
                    
                    // Both indices advance with the column, and the pool index wraps to 0 at the
                    // pool width.
                    ++ data_index_first;
                    ++ list_index_first;
                    if ( list_index_first >= object_first_axis_count_ )
                    {
                        list_index_first = 0;
                    }
                }
                // One row further in the data skips a full first_axis_count_ items, while the pool
                // row wraps at the pool height.
                data_index_second += first_axis_count_;
                
                ++ list_index_second;
                if ( list_index_second >= object_second_axis_count_ )
                {
                    list_index_second = 0;
                }
            }

            // Stored so the next call can skip cells that stay visible, and skip the whole pass
            // when the window has not moved.
            visible_first_axis_index_ = begin_first_axis_index;
            visible_second_axis_index_ = begin_second_axis_index;
        }
    }
    
    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        // Refreshes only after SetVisibleOffset or ClearCache has flagged a change.
        if ( update_ )
        {
            UpdateList ();
        }
    }
}
}
