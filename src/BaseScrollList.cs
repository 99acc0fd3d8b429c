/*
 * Decides whether a press on an item inside a tk2d scrollable area counts as a tap. pushStart
 * records the pointer position and the current scroll value, and pushEnd calls the overridable
 * pushEvent only when _getOnButton finds that the list did not scroll between the two calls. At
 * the two ends of the scroll range the value cannot change, so a drag there is detected from
 * vertical pointer movement instead. pushStart must run before pushEnd, because the check compares
 * against the values it stored.
 */
using UnityEngine;

//=============================================================================
/// <summary>
/// Mono代替クラス
/// </summary>
//=============================================================================
public class BaseScrollList : MonoBehaviour
{
    //=============================================================================
    // ■protected変数
    /// <summary>
    /// スクロールエリア
    /// </summary>
    [SerializeField]
    protected tk2dUIScrollableArea scroll_area_;

    //=============================================================================
    // ■private変数
	/// <summary>
	/// スクロールバーの値
	/// </summary>
	private float scroll_value_;
 	/// <summary>
	/// 押された座標
	/// </summary>
	private Vector3 touch_position_ = Vector3.zero;

    //=============================================================================
    // ■public

    /// <summary>
    /// スクロールバーの値
    /// </summary>
    public float scroll_value
    {
        get { return scroll_value_; }
    }

    
    /// <summary>
    /// ボタンの座標が決まらないのでButtonイベントにしない
    /// </summary>
    public void pushStart()
    {
        touch_position_ = Input.mousePosition;
        // Both values are kept so _getOnButton can later tell whether the press turned into a
        // scroll.
        scroll_value_ = scroll_area_.Value;
    }      
    /// <summary>
    /// プッシュ終了
    /// </summary>
    /// <param name="in_item">イベント</param>
    public void pushEnd(IBaseScrollItem in_item)
    {
        // 画面でのボタンの座標をチェック
        if (_getOnButton())
        {
            // Subclasses get the item only after the tap check passes; the base implementation
            // does nothing.
            pushEvent(in_item);
        }
    }

    /// <summary>
    /// ボタンを押した時に行われるイベント関数
    /// </summary>
    protected virtual void pushEvent(IBaseScrollItem in_item)
    {
    }

	//=============================================================================
	// ■MonoBehaviourメソッド
    void Awake()
    {
        scroll_value_ = 0.0f;
    }

	//=============================================================================
	// ■private メソッド
    /// <summary>
    /// ボタンが押された座標をスクロールバーから取得し、そこから指を離したかをチェックする
    /// </summary>
    /// <returns>ボタン上のふちをはみ出しているならfalse、そうでないならtrue</returns>
    private bool _getOnButton()
    {
        // Any change in the scroll value since pushStart rejects the press. The comparison is
        // exact, so even a tiny scroll counts.
        if (scroll_area_.Value == scroll_value_)
        {
            Vector3 position = Input.mousePosition;
            if (scroll_area_.Value == 0.0f)
            {
                // At value 0 the area cannot scroll further in this direction. A release lower
                // than the press (for example, pressed at y 300 and released at y 280) is taken as
                // a drag against the end.
                if (position.y < touch_position_.y)
                {
                    return false;
                }
            }
            else if (scroll_area_.Value == 1.0f)
            {
                // This mirrors the value-0 case at the other end: here a release higher than the
                // press is rejected.
                if (position.y > touch_position_.y)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
};
