/// <summary>
/// リザルトイベントデータ
/// </summary>
public class ResultEventData
{
	/// <summary>
	/// The type classifies the event, and message is the text to show.
	/// </summary>
	public int type;
	public string message;
}
