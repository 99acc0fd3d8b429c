// ローカルメッセージ情報
public class InfoMessage
{
	public string message;	// メッセージ
	/// <summary>
	/// The voice name played with the message.
	/// </summary>
	public string voice;	// ボイス
}
