/// <summary>
/// 更新デリゲート
/// </summary>
internal delegate void UpdateDelegate(float in_param);
