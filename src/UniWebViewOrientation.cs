/// <summary>
/// 回転デバイスを選択するタイプ
/// </summary>
public enum UniWebViewOrientation
{
	/// <summary>
	/// Implicit values are used, Portrait 0 and LandScape 1.
	/// </summary>
	Portrait,
	LandScape,
}
