/// <summary>サーバーリクエストデリゲート</summary>
public delegate void ServerCommRequestCallback(ServerWebResponse res);

/// <summary>サーバー種類</summary>
public enum SERVER_TYPE {
	SIM,        //SIM/GameAPIサーバー
	CHAT,       //LongPollingサーバー(Chatが使う)

	/// <summary>
	/// MAX has value 2, the number of server types listed before it.
	/// </summary>
	MAX
};
