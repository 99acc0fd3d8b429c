using UnityEngine;

/// <summary>
/// ベーススクロールのアイテムインターフェック.
/// </summary>
public interface IBaseScrollItem
{
	/// <summary>
	/// アイテムをプッシュしたときに呼ばれる.	
	/// </summary>
	void pushEvent();
}
