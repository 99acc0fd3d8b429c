/*
 * Connects a reward request to the game's server layer. IsRewardProcessReady requires a logged-in
 * header user name and, when the Noah service is available, also its connection and GUID.
 * AtomReward records the URL scheme and the caller's callback, then sends the reward request
 * through a ConnectBase. The server reply comes back to AtomRewardSuccess or AtomRewardFailure,
 * which copy reply data into the static fields and report to the stored callback. The callback is
 * kept in one field, so a second AtomReward before the reply replaces the first caller's callback.
 */
using UnityEngine;

public class AtomManagerSampleApp : AtomManager
{
	/// <summary>
	/// Set from the last successful reward reply. It keeps its previous value when a reply fails.
	/// </summary>
	public static int prizepackID = 0;

	public static string url = string.Empty;
	public static string infoMsg = string.Empty;

	// カスタムスキーム(デバッグ)
	public readonly string customScheme = "caltavan.atom";
	/// <summary>
	/// カスタムスキーム（デバッグ用）
	/// </summary>
	public override string CustomScheme
	{
		get { return customScheme; }
	}

	private ServerWebRequest m_HttpRequest = null;
	private System.Action<bool> m_ResultCallback = null;
	private ConnectBase m_connector = new ConnectBase();

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}

    /// <summary>
    /// アプリケーションが一時停止・再開されたとき（通知にも対応させるため）
    /// </summary>
    /// <param name="pauseStatus"></param>
    protected override void OnApplicationPause(bool pauseStatus)
    {
        base.OnApplicationPause(pauseStatus);
    }

	/// <summary>
	/// リワード処理の準備完了確認
	/// </summary>
	/// <returns></returns>
	public override bool IsRewardProcessReady()
	{
		// Any missing link in the portal header chain, or an empty user name, means not ready.
		if (GameSystem.portal_manager == null 
			|| GameSystem.portal_manager._header_ctrl == null 
			|| string.IsNullOrEmpty(GameSystem.portal_manager._header_ctrl._user_name)) return false;

		// Connection and GUID are checked only when Noah is available; otherwise the header check
		// alone decides.
		if (!SysNoahFacade.IsNoahUnavailable)
		{
			if (!SingletonBase< SysNoahFacade >.Instance.Connected) return false;
			if (!SingletonBase< SysNoahFacade >.Instance.HasSetGUID) return false;
		}

		return true;
	}

	/// <summary>
	/// リクエストビジー中判定
	/// </summary>
	/// <returns></returns>
	public override bool IsRequestBusy()
	{
		return (m_HttpRequest != null);
	}

	/// <summary>
	/// Atomリワードを配布する
	/// </summary>
	/// <returns></returns>
	public override bool AtomReward(string urlScheme, System.Action<bool> resultCallback)
	{
		bool ret = false;

		url = urlScheme;
		m_ResultCallback = resultCallback;
		// Returns what ConnectBase.Request reports for sending. The reward result itself arrives
		// later through the two handlers below.
		ret = m_connector.Request(AtomAtomRewardRequest.Create(urlScheme, 2, SysNoahFacade.NoahID), AtomRewardSuccess, false, AtomRewardFailure);

		return ret;
	}

	/// <summary>
	/// リワードの受領に成功した
	/// </summary>
	private void AtomRewardSuccess(bool success, ServerWebResponse res)
	{
		// Both the transport flag and the reply status must be true. Otherwise nothing is stored
		// and this handler does not call the callback.
		if (success && res.IsSuccess())
		{

			var response = res as AtomAtomRewardResponse;

			prizepackID = response.prizepack_id;
			infoMsg = response.msg;

			if (m_ResultCallback != null) m_ResultCallback(true);
		}
	}

	/// <summary>
	/// リワードの受領に失敗した
	/// </summary>
	private bool AtomRewardFailure(ServerWebResponse res)
	{
		// Only the connection-error and internal-error codes report false; every other failure
		// code reports true to the callback.
		switch (res.res_code)
		{
			case GameDef.RES_CODE_ATOM_SERVER_CONNECTION_ERROR:
			case GameDef.RES_CODE_ATOM_REWARD_INTERNAL_ERROR:
				if (m_ResultCallback != null) m_ResultCallback(false);
				break;
			default:
				if (m_ResultCallback != null) m_ResultCallback(true);
				break;
		}

		return false;
	}

	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();
	}

	protected override void OnSingletonDestroy()
	{
		base.OnSingletonDestroy();
	}
}
