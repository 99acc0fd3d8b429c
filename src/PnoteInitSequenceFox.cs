/// <summary>
/// プッシュ通知固有の設定クラス.
/// </summary>
public class PnoteInitSequenceFox : PnoteInitSequence
{
	/// <summary>
	/// APP_ID, SECRET_KEY and SENDER_ID return fixed values; only ACCOUNT_ID is looked up from
	/// ServerComm on each read.
	/// </summary>
	public override string APP_ID {
		get { return "YOUR_PNOTE_APP_ID"; }
	}

	public override string SECRET_KEY {
		get { return "YOUR_PNOTE_SECRET_KEY"; }
	}

	public override string SENDER_ID {
		get { return "YOUR_SENDER_ID"; }
	}

	public override string ACCOUNT_ID {
		get { return ServerComm.GetAccountID(); }
	}
}
