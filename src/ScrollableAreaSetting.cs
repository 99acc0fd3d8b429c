/*
 * Fits a tk2d scrollable area's hit box, camera clipper and visible length to a stored base size,
 * where width_ runs across the scroll axis and length_ runs along it. UpdateArea builds the
 * BoxCollider2D box from the scroll axis and copies its size and centre to the clipper. It then
 * sets the area's visible length. Each component is switched off while it is changed and switched
 * back on only if it was enabled before. content_lenght reads and writes the area's content length
 * directly.
 */
using UnityEngine;

//=============================================================================
/// <summary>
/// スクロールエリアの設定
/// </summary>
//=============================================================================
public class ScrollableAreaSetting : MonoBehaviour
{
    //=============================================================================
    // ■public 変数

	/// <summary>
	/// 全コンテンツの長さ
	/// </summary>
	public float content_lenght
	{
		get { return area_.ContentLength; }
		set { area_.ContentLength = value; }
	}

    //=============================================================================
    // ■private 変数

    /// <summary>
    /// エリア
    /// </summary>
    [SerializeField]
    private tk2dUIScrollableArea area_ = null;
    /// <summary>
    /// クリッパー
    /// </summary>
    [SerializeField]
    private Target2DCameraClipper clipper_ = null;
    /// <summary>
    /// ベースサイズのx
    /// </summary>
    [SerializeField, HideInInspector]
    private float width_ = default(float);
    /// <summary>
    /// ベースサイズのy
    /// </summary>
    [SerializeField, HideInInspector]
    private float length_ = default(float);
    
    //=============================================================================
    // ■public メソッド
    /// <summary>
    /// エリアを更新
    /// </summary>
    public void UpdateArea()
    {
        // エリアの設定
        BoxCollider2D hitArea = area_.backgroundUIItem.GetComponent<BoxCollider2D>();
        if (area_.scrollAxes == tk2dUIScrollableArea.Axes.XAxis)
        {
            // 横スクロール
            hitArea.size = new Vector2(length_, width_);
            // For horizontal scrolling the box starts at the origin and extends to the right. With
            // length_ 400, it is 400 wide and centred at x 200.
            hitArea.center = new Vector2(length_ * 0.5f, 0);
        }
        else
        {
            // 縦スクロール
            hitArea.size = new Vector2(width_, length_);
            // For vertical scrolling the box extends downward from the origin. With length_ 400,
            // it is centred at y -200.
            hitArea.center = new Vector2(0, -length_ * 0.5f);
        }

        // The prior state is saved so that a clipper disabled beforehand stays disabled after the
        // update.
        bool bIsEnabled = clipper_.enabled;
        clipper_.enabled = false;
        clipper_.size = hitArea.size;
        clipper_.center = hitArea.center;
        // Update camera clipping planes
        clipper_.UpdateCameraSetting();
        if (bIsEnabled)
        {
            clipper_.enabled = true;
        }

        // The same save-and-restore pattern is applied to the area while its visible length
        // changes.
        bIsEnabled = area_.enabled;
        area_.enabled = false;
        area_.VisibleAreaLength = length_;
        if (bIsEnabled)
        {
            //再度有効にしないと表示がおかしくなる（表示した時に効かず、スクロールしてくれない）
            area_.enabled = true;
        }
    }
};
