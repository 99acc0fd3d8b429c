using UnityEngine;

/// <summary>
/// tk2dSpriteとそれにアタッチされているBoxColliderの大きさを、
/// 常に一致させる.
/// </summary>
public class tk2dSpriteBoxColliderSizeUpdate : MonoBehaviour 
{
	/// <summary>
	/// BoxCollider.
	/// </summary>
	private BoxCollider box_collider_;
	
	/// <summary>
	/// 初期設定.
	/// </summary>
	private void Start()
	{
		// 各コンポーネント.
		box_collider_ = gameObject.GetComponent<BoxCollider>();
		
		// コンポーネントチェック.
		if (box_collider_ == null)
		{
			Debug.LogError("none BoxCollider.");
			// Disabling stops Update from running against a missing collider.
			enabled = false;
			return;
		}
	}
	
	/// <summary>
	/// サイズ更新.
	/// </summary>
	private void Update()
	{
		// The collider is resized every frame, so it follows sprite changes; depth is kept at 0.01
		// because the sprite is flat.
		var bounds = gameObject.GetComponent<tk2dSprite>().GetBounds();
		box_collider_.size = new Vector3(bounds.size.x, bounds.size.y, 0.01f);
	}
}
