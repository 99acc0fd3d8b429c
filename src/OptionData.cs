/// <summary>
/// オプションデータ
/// </summary>
public class OptionData
{
	public int type;							//オプションタイプ
	/// <summary>
	/// Read the value together with its option type.
	/// </summary>
	public int val;								//オプション値
}
