/// <summary>
/// IAPサンプルコントロール.
/// </summary>
public class InAppPurchaseControlSampleApp : InAppPurchaseControl
{
	/// <summary>
	/// 購入時コンフィグデータ.
	/// </summary>
	public class PurchaseConfig
	{
		/// <summary>
		/// Sent with the start and complete requests only; the product-list request uses
		/// platform_id and store_id alone.
		/// </summary>
		public int language;		///< 言語
		public int platform_id;		///< プラットフォーム
		public int store_id;		///< ストアID
		/// <summary>
		/// Filled at run time from BundleVersion.GetBundleIdentifier when the config is first
		/// built.
		/// </summary>
		public string bundle_id;	///< バンドルID
	}

	/// <summary>
	/// 購入確認ハンドラ.
	/// 処理継続の場合はacceptを.
	/// 処理中止の場合はdenyを必ず呼んでください.
	/// </summary>
	public delegate void ConfirmAcceptDelegate(string uniq_id);
	public delegate void ConfirmDenyDelegate(string uniq_id);
	/// <summary>
	/// ConfirmDelegate is handed the two private handlers. Calling accept with uniq_id sends an
	/// under-age confirmation request to the server. Calling deny reports CANCEL to the
	/// start-purchase failure callback and sends nothing.
	/// </summary>
	public delegate void ConfirmDelegate(
		InAppPurchase.ProductInfo pinfo, string uniq_id,
		ConfirmAcceptDelegate acceptDlgt, ConfirmDenyDelegate denyDlgt);

	/// <summary>
	/// 購入成功時用.
	/// </summary>
	/// <param name="tinfo">トランザクション情報</param>
	/// <param name="cp">購入で得たソムニウム数</param>
	/// <param name="destination">購入先.0:ユーザ 1:フレンド 2:ギフト</param>
	public delegate void SuccessDelegate(InAppPurchase.TransactionInfo? tinfo, int cp, int destination);
	/// <summary>
	/// 購入失敗時.
	/// </summary>
	/// <param name="tinfo">トランザクション情報</param>
	/// <param name="error_code">サーバからのレスポンスコード</param>
	/// <param name="exception">発生した例外</param>
	/// <returns>発生した例外を処理した場合はtrue</returns>
	public delegate bool ErrorDelegate(InAppPurchase.TransactionInfo? tinfo, int error_code, System.Exception exception);

	/// <summary>
	/// All server requests below share this connector. Each passes a reply handler, and all except
	/// the under-age confirmation also pass an error handler.
	/// </summary>
	private ConnectBase m_connector = new ConnectBase();
	/// <summary>
	/// These six callbacks are overwritten by each call to FetchProductList, StartPurchase or
	/// CompletePurchase. Only the handlers from the latest call of each kind receive the server's
	/// answer.
	/// </summary>
	private System.Action<InAppPurchaseControl.ProductInfo[]> FetchProductListSuccessCallback;
	private System.Action FetchProductListFailureCallback;
	private System.Func<string, string, bool> StartPurchaseSuccessCallback;
	private System.Action<InAppPurchaseControl.PURCHASE_START_RESULT> StartPurchaseFailureCallback;
	private System.Action CompletePurchaseSuccessCallback;
	private System.Action<InAppPurchaseControl.PURCHASE_COMPLETE_RESULT> CompletePurchaseFailureCallback;
	/// <summary>
	/// Built on the first read of PurchaseConfigInfo and reused afterwards.
	/// </summary>
	protected PurchaseConfig m_purchaseConfig;
	protected ConfirmDelegate m_confirmDlgt;
	/// <summary>
	/// m_successDlgt is invoked after a completed purchase and m_errorDlgt on error paths;
	/// OnSingletonAwake adds this class's own handlers to both.
	/// </summary>
	protected SuccessDelegate m_successDlgt;
	protected ErrorDelegate m_errorDlgt;

	/// <summary>
	/// 購入設定情報.
	/// </summary>
	public PurchaseConfig PurchaseConfigInfo {
		get {
			// The config is built once, on first access, so later changes to the bundle identifier
			// are not picked up.
			if (m_purchaseConfig == null) {
				m_purchaseConfig = GetPurchaseConfig();
			}
			return m_purchaseConfig;
		}
	}

	/// <summary>
	/// 未成年の購入時のコールバック設定.
	/// </summary>
	public ConfirmDelegate ConfirmPurchaseDelegate {
		get { return m_confirmDlgt; }
		set { m_confirmDlgt = value; }
	}

	/// <summary>
	/// 購入成功時のコールバック設定.
	/// </summary>
	public SuccessDelegate PurchaseSuccessDelegate {
		get { return m_successDlgt; }
		set { m_successDlgt = value; }
	}

	/// <summary>
	/// 購入失敗時のコールバック設定.
	/// </summary>
	public ErrorDelegate PurchaseFailureDelegate {
		get { return m_errorDlgt; }
		set { m_errorDlgt = value; }
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		// Adds the handlers to whatever the properties already hold. OnSingletonDestroy removes
		// the same pair, so the two hooks must stay matched.
		base.OnSingletonAwake();
		PurchaseSuccessDelegate += OnPurchaseSuccess;
		PurchaseFailureDelegate += OnPurchaseFailure;
	}

	/// <summary>
	/// 終了.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		base.OnSingletonDestroy();
		PurchaseSuccessDelegate -= OnPurchaseSuccess;
		PurchaseFailureDelegate -= OnPurchaseFailure;
	}

	/// <summary>
	/// 購入成功時に呼ばれる.
	/// </summary>
	/// <param name="tinfo">Tinfo.</param>
	/// <param name="cp">Cp.</param>
	/// <param name="destination">Destination.</param>
	void OnPurchaseSuccess(InAppPurchase.TransactionInfo? tinfo, int cp, int destination)
	{
	}

	/// <summary>
	/// 購入失敗時に呼ばれる.
	/// </summary>
	/// <param name="tinfo">Tinfo.</param>
	/// <param name="error_code">Error code.</param>
	/// <param name="exception">Exception.</param>
	bool OnPurchaseFailure(InAppPurchase.TransactionInfo? tinfo, int error_code, System.Exception exception)
	{
		// A false result marks the exception as not handled; startPurchase_ErrHandler passes this
		// value back to the connector.
		return false;
	}

	/// <summary>
	/// 購入中止時に呼び出される.
	/// </summary>
	/// <param name="tinfo">Tinfo.</param>
	/// <param name="result_status">Result status.</param>
	void OnPurchaseAborted(InAppPurchase.TransactionInfo? tinfo, InAppPurchaseControl.PURCHASE_START_RESULT result_status)
	{
		// FAILED maps to ERRCODE_IAP_FAILEDMESSAGE (3) and DEFERRED to ERRCODE_IAP_DEFERREDMESSAGE
		// (4). Any other status leaves the code at 0, and the cp argument is always 0.
		if (m_errorDlgt != null) {
			int error_code = 0;
			switch (result_status) {
			case InAppPurchaseControl.PURCHASE_START_RESULT.FAILED:
				error_code = InAppPurchaseException.ERRCODE_IAP_FAILEDMESSAGE;
				break;
			case InAppPurchaseControl.PURCHASE_START_RESULT.DEFERRED:
				error_code = InAppPurchaseException.ERRCODE_IAP_DEFERREDMESSAGE;
				break;
			}
			m_errorDlgt(
				tinfo,
				0,
				new InAppPurchaseException(error_code, string.Empty));
		}
	}

	/// <summary>
	/// 商品一覧取得.
	/// </summary>
	/// <param name="successCallback">Success callback.</param>
	/// <param name="failureCallback">Failure callback.</param>
	public override bool FetchProductList(System.Action<ProductInfo[]> successCallback, System.Action failureCallback)
	{
		// The callbacks are stored first so productList_dlgt or productList_ErrHandler can reach
		// them when the reply arrives.
		FetchProductListSuccessCallback = successCallback;
		FetchProductListFailureCallback = failureCallback;

		bool res = false;
		var config = this.PurchaseConfigInfo;

		// res is whatever the connector's Request returns. The list itself is delivered later
		// through productList_dlgt.
		res = m_connector.Request(
			IapCpProductListRequest.Create(
				config.platform_id,
				config.store_id),
			productList_dlgt,
			false,
			productList_ErrHandler);

		return res;
	}

	/// <summary>
	/// 商品購入開始.
	/// </summary>
	/// <param name="productID">Product Id.</param>
	/// <param name="successCallback">Success callback.</param>
	/// <param name="failureCallback">Failure callback.</param>
	public override bool StartPurchase(string productID, System.Func<string, string, bool> successCallback, System.Action<InAppPurchaseControl.PURCHASE_START_RESULT> failureCallback)
	{
		StartPurchaseSuccessCallback = successCallback;
		StartPurchaseFailureCallback = failureCallback;

		bool res = false;
		var config = this.PurchaseConfigInfo;

		// The reply goes to startPurchaseGoogle_dlgt, which may route through under-age
		// confirmation before StartPurchaseSuccessCallback runs.
		res = m_connector.Request(
			IapStartIapPurchaseGoogleRequest.Create(
				config.language,
				config.platform_id,
				config.store_id,
				config.bundle_id,
				productID),
			startPurchaseGoogle_dlgt,
			false,
			startPurchase_ErrHandler);

		return res;
	}

	/// <summary>
	/// 商品購入終了.
	/// </summary>
	/// <param name="transactionID">Transaction Id.</param>
	/// <param name="receiptEncoded">Receipt encoded.</param>
	/// <param name="isLeftoverTransaction">Is leftover transaction.</param>
	/// <param name="successCallback">Success callback.</param>
	/// <param name="failureCallback">Failure callback.</param>
	public override bool CompletePurchase(string transactionID, string receiptEncoded, bool isLeftoverTransaction, System.Action successCallback, System.Action<InAppPurchaseControl.PURCHASE_COMPLETE_RESULT> failureCallback)
	{
		CompletePurchaseSuccessCallback = successCallback;
		CompletePurchaseFailureCallback = failureCallback;

		bool res = false;
		var config = this.PurchaseConfigInfo;

		// isLeftoverTransaction is sent as an int, 1 for true and 0 for false. The reply goes to
		// completePurchaseGoogle_dlgt or completePurchase_ErrHandler.
		res = m_connector.Request(
			IapCompleteIapPurchaseGoogleRequest.Create(
				config.language,
				config.platform_id,
				config.store_id,
				config.bundle_id,
				transactionID,
				receiptEncoded,
				isLeftoverTransaction ? 1 : 0),
			completePurchaseGoogle_dlgt,
			false,
			completePurchase_ErrHandler);

		return res;
	}

	// 購入時コンフィグ取得
	private PurchaseConfig GetPurchaseConfig()
	{
		// Apart from bundle_id, every field is a fixed value.
		var config = new PurchaseConfig();
		config.language = 0;		// 言語コード 0:日本語
		config.platform_id = 2;		// プラットフォームID
		config.store_id = 2;		// ストアID
		config.bundle_id = BundleVersion.GetBundleIdentifier();
		return config;
	}

	// 商品一覧取得通信確認ダイアログ用
	private void productList_dlgt(bool success, ServerWebResponse res)
	{
		// If success is false or the response is not a success, neither stored callback is called
		// on this path.
		if (success && res.IsSuccess()) {
			var productList_res = res as IapCpProductListResponse;
			// Each server entry is copied into a ProductInfo carrying the ID, the name and both CP
			// amounts. The array keeps the length and order of product_list, so three entries give
			// three ProductInfo.
			var resProductList = System.Array.ConvertAll(productList_res.product_list, id =>
			{
				var pinfo = new InAppPurchaseControl.ProductInfo();
				pinfo.productID = id.product_id;
				pinfo.name = id.item_name;
				pinfo.addCpBuy = id.add_cp_buy;
				pinfo.addCpFree = id.add_cp_free;
				return pinfo;
			});
			FetchProductListSuccessCallback(resProductList);
		}
	}

	// 商品一覧取得通信エラー時のダイアログ
	private bool productList_ErrHandler(ServerWebResponse res)
	{
		// Reports failure with no details and returns true, unlike completePurchase_ErrHandler,
		// which returns false.
		FetchProductListFailureCallback();
		return true;
	}

	/// 購入開始通信確認
	private void startPurchaseGoogle_dlgt(bool success, ServerWebResponse res)
	{
		if (success && res.IsSuccess()) {
			var st_res = res as IapStartIapPurchaseGoogleResponse;
			// need_parental_confirm is an int; any nonzero value takes the under-age path.
			startPurchaseCommon(st_res.need_parental_confirm != 0, st_res.item_id, st_res.uniq_id);
		}
	}

	void startPurchaseCommon(bool need_parental_confirm, string item_id, string uniq_id)
	{
		// If confirmation is needed and a ConfirmPurchaseDelegate is set, the purchase waits for
		// that delegate to call accept or deny with uniq_id. If no delegate is set, the start is
		// reported as CANCEL at once.
		if (need_parental_confirm) {
			// 未成年
			if (ConfirmPurchaseDelegate != null) {
				var pinfo = new InAppPurchase.ProductInfo();
				// pinfo is passed by ref to GetProductInfo with item_id and then handed to the
				// confirm delegate.
				GetProductInfo(ref pinfo, item_id);
				ConfirmPurchaseDelegate(pinfo, uniq_id, ConfirmUnderAgeAccepted, ConfirmUnderAgeDenied);
			} else {
				// 購入中止
				StartPurchaseFailureCallback(InAppPurchaseControl.PURCHASE_START_RESULT.CANCEL);
			}
		} else {
			// A false return from StartPurchaseSuccessCallback is turned into an
			// ERRCODE_IAP_SELECTPRODUCT exception passed to OnPurchaseFailure.
			if (!StartPurchaseSuccessCallback(item_id, uniq_id)) {
				OnPurchaseFailure(null,
					0,
					new InAppPurchaseException(
						InAppPurchaseException.ERRCODE_IAP_SELECTPRODUCT,
						string.Empty));
			}
		}
	}

	// 購入開始通信エラー時のダイアログ
	private bool startPurchase_ErrHandler(ServerWebResponse res)
	{
		// UNKNOWN is reported to the caller first. An ERRCODE_IAP_STARTPURCHASE exception carrying
		// the response exception's message is then built, and OnPurchaseFailure's result is
		// returned to the connector.
		StartPurchaseFailureCallback(InAppPurchaseControl.PURCHASE_START_RESULT.UNKNOWN);
		return OnPurchaseFailure(null,
			0,
			new InAppPurchaseException(
				InAppPurchaseException.ERRCODE_IAP_STARTPURCHASE,
				res.exception.Message));
	}

	// 未成年に対する成約確認Yes
	private void ConfirmUnderAgeAccepted(string uniq_id)
	{
		// Unlike the other requests, this one passes true as the third argument and no error
		// handler; the reply goes to confirmPurchase_dlgt.
		m_connector.Request(
			IapConfirmIapUnderAgeRequest.Create(uniq_id),
			confirmPurchase_dlgt,
			true);
	}

	// 未成年に対する成約確認No
	private void ConfirmUnderAgeDenied(string uniq_id)
	{
		StartPurchaseFailureCallback(InAppPurchaseControl.PURCHASE_START_RESULT.CANCEL);
	}

	// 未成年に対する成約確認問い合わせ通信完了成功時
	private void confirmPurchase_dlgt(bool success, ServerWebResponse res)
	{
		if (success && res.IsSuccess()) {
			var cp_res = res as IapConfirmIapUnderAgeResponse;
			// Uses the item_id and uniq_id from the confirmation reply, with the same false-return
			// handling as startPurchaseCommon.
			if (!StartPurchaseSuccessCallback(cp_res.item_id, cp_res.uniq_id)) {
				OnPurchaseFailure(null,
					0,
					new InAppPurchaseException(
						InAppPurchaseException.ERRCODE_IAP_SELECTPRODUCT,
						string.Empty));
			}
		}
	}

	// 購入終了通信確認
	private void completePurchaseGoogle_dlgt(bool success, ServerWebResponse res)
	{
		if (success && res.IsSuccess()) {
			var ct_res = res as IapCompleteIapPurchaseGoogleResponse;

			// The transaction is read before CompletePurchaseSuccessCallback runs, and this
			// captured value is the one m_successDlgt receives.
			InAppPurchase.TransactionInfo tinfo = this.CurrentTransactionInfo;
			CompletePurchaseSuccessCallback();

			if (m_successDlgt != null) {
				// Passes the cp from the server reply and destination 0, which the delegate's doc
				// defines as the user.
				m_successDlgt(tinfo, ct_res.cp, 0);
			}
		} else {
			// A reply without success is reported as UNKNOWN, and m_errorDlgt is not called on
			// this path.
			CompletePurchaseFailureCallback(InAppPurchaseControl.PURCHASE_COMPLETE_RESULT.UNKNOWN);
		}
	}

	// 購入終了通信エラー時のダイアログ
	private bool completePurchase_ErrHandler(ServerWebResponse res)
	{
		InAppPurchase.TransactionInfo tinfo = this.CurrentTransactionInfo;
		InAppPurchaseControl.PURCHASE_COMPLETE_RESULT cpRes =
				InAppPurchaseControl.PURCHASE_COMPLETE_RESULT.UNKNOWN;
		// Only code 301 becomes TRANSACTION_NOT_FOUND; every other code stays UNKNOWN, and the raw
		// code is still passed to m_errorDlgt.
		if (res.res_code == 301) {
			// 終了対象のトランザクションが無い場合
			cpRes = InAppPurchaseControl.PURCHASE_COMPLETE_RESULT.TRANSACTION_NOT_FOUND;
		}
		CompletePurchaseFailureCallback(cpRes);

		if (m_errorDlgt != null) {
			m_errorDlgt(tinfo, res.res_code, res.exception);
		}
		return false;
	}
}
