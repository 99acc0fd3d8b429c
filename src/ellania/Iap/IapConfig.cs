using UnityEngine;

namespace ellania.Iap {
// SDK初期化コンフィグ情報
public class IapConfig {
	/// <summary>
	/// Plain settings object; the meaning of the numeric ids is decided by whatever code consumes
	/// it.
	/// </summary>
	public string	bundle_id		= string.Empty;
	public int		language		= 0;	// 言語
	public int		platform_id		= 0;	// プラットフォームID
	public int		store_id		= 0;	// ストアID
}

}	//namespace ellania.Iap
