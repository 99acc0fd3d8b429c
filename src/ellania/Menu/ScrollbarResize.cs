/*
 * Sizes a tk2d scrollbar to fit a scrollable area. setScrollbarLength sets the bar length and
 * makes the background sprite a fixed amount longer than it. ResizeScrollBar sets the thumb length
 * from the ratio of visible length to content length, raised to a minimum if needed. When a thumb
 * sprite is assigned, it resizes that sprite and its child BoxCollider2D to the same length.
 * BaseList calls ResizeScrollBar after it sets the content length.
 */
using UnityEngine;

namespace ellania.Menu
{
    //=============================================================================
    /// <summary>
    /// スクロールバーサイズ変更クラス
    /// </summary>
    //=============================================================================
    public class ScrollbarResize : MonoBehaviour
    {
        //=============================================================================
        // ■private 変数

        /// <summary>
        /// スクロールバー
        /// </summary>
        [SerializeField]
        private tk2dUIScrollbar scroll_bar_;
        /// <summary>
        /// 背景(スプライト)
        /// </summary>
        [SerializeField]
        private tk2dSlicedSprite background_;
        /// <summary>
        /// スクロールバーの長さ
        /// </summary>
        [SerializeField]
        private int scrollbar_length_;
        /// <summary>
        /// サムのサイズ
        /// </summary>
        [SerializeField]
        private tk2dSlicedSprite thumb_;
        /// <summary>
        /// 背景調整値
        /// </summary>
        [SerializeField]
        private int bg_adjusted_value_ = 14;

        [SerializeField]
        private BoxCollider2D thumb_collider_;

        /// <summary>
        /// サムの最低の長さ
        /// 20にしているのはスクロールバーの境界が回転するのを防ぐ
        /// </summary>
        [SerializeField]
        private int thumb_length_min_ = 20;
        /// <summary>
        /// サムの長さ
        /// </summary>
        private float thumb_length_;

        //=============================================================================
        // ■public メソッド

        /// <summary>
        /// スクロールバーのサイズ変更
        /// </summary>
        public void setScrollbarLength(int in_scrollbar_length)
        {
            scrollbar_length_ = in_scrollbar_length;
            scroll_bar_.scrollBarLength = scrollbar_length_;
            // The background keeps its width, and its height becomes the bar length plus
            // bg_adjusted_value_. With 300 and the default 14, it is 314.
            background_.dimensions = new Vector2(background_.dimensions.x, scrollbar_length_ + bg_adjusted_value_);
        }

        /// <summary>
        /// スクロールバーのリサイズ
        /// </summary>
        /// <param name="scroll_area">スクロールエリア</param>
        public void ResizeScrollBar(tk2dUIScrollableArea scroll_area)
        {
            // The public overload reads both lengths from the area and passes them on.
            ResizeScrollBar(scroll_area.ContentLength, scroll_area.VisibleAreaLength);
        }

        /// <summary>
        /// スクロールバーのリサイズ
        /// </summary>
        /// <param name="content_length">コンテンツの長さ</param>
        /// <param name="visiblearea_length">可視領域の長さ</param>
        private void ResizeScrollBar(float content_length, float visiblearea_length)
        {
            if (content_length > 0.0f)
            {
                // The thumb takes the visible share of the bar. With a bar of 300, visible length
                // 400 and content 1200, it gets 100.
                thumb_length_ = scroll_bar_.scrollBarLength * (visiblearea_length / content_length);
            }
            else
            {
                // Zero or negative content gives 0 here, which the minimum check below then raises
                // to thumb_length_min_.
                thumb_length_ = 0;
            }
            if (thumb_length_ < thumb_length_min_)
            {
                thumb_length_ = thumb_length_min_;
            }
            // The scrollbar's own thumb length is set even when no thumb sprite is assigned.
            scroll_bar_.thumbLength = thumb_length_;
            if (thumb_ != null)
            {
                thumb_.dimensions = new Vector2(thumb_.dimensions.x, thumb_length_);
                ResizeCollider();
            }
        }

        /// <summary>
        /// コライダーのリサイズ
        /// </summary>
        private void ResizeCollider()
        {
            //  BoxCollider2D又はBoxColliderのどちらを継承しているかは注意すること
            BoxCollider2D collider = thumb_.GetComponentInChildren<BoxCollider2D>();
            if (collider != null)
            {
                // The collider is centred half the thumb length below the origin, so it extends
                // downward. A thumb of 100 gives centre y -50 and height 100, and the z value is
                // dropped by the conversion to Vector2.
                collider.center = new Vector2(collider.center.x, -(thumb_length_ / 2));
                collider.size = new Vector3(collider.size.x, thumb_length_, 1.0f);
            }
        }

        private void OnValidate()
        {
       
        }
	};
}
