/*
 * Drives in-app purchases through the game server: it fetches the product catalogue, starts a
 * purchase and completes it, picking Google or Apple request types from the platform id set on
 * awake. Each public entry point stores the caller's success and failure callbacks in fields, then
 * sends a request through connector_. The matching private handler reads those fields later, so a
 * new call replaces the callbacks of one still waiting. Failure responses open a one-button popup,
 * whose OK handler is also bound to the Android back key. That handler passes the server state
 * popped earlier to cliant_comm.callFailureEvent, and only on a true result goes on to the
 * caller's failure callback or the age prompt.
 */
using InAppPurchase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using ellania.Iap;

namespace ellania.Iap {
    public class IapControl : InAppPurchaseControl
    {
        public delegate void delegateConfirmAccept(string in_uniq_id);
        public delegate void delegateConfirmDeny(string in_uniq_id);
        public delegate void delegateConfirm(InAppPurchase.ProductInfo in_pinfo, string in_uniq_id, delegateConfirmAccept acceptDlgt, delegateConfirmDeny denyDlgt);
        /// <summary>
        /// Signature of delegate_success_; both complete handlers pass the current transaction, the
        /// cp value from the server response and 0 as destination.
        /// </summary>
        public delegate void delegateConfirmSuccess(TransactionInfo? in_tinfo, int in_cp, int in_destination);

        /// <summary>
        /// Carries every server request this class sends; initialize replaces it with a fresh
        /// instance.
        /// </summary>
        private ConnectBase connector_ = new ConnectBase();
        /// <summary>
        /// Filled in OnSingletonAwake; platform_id 2 selects the Google request types in
        /// StartPurchase and CompletePurchase.
        /// </summary>
        private IapConfig iap_config_ = new IapConfig();

        /// <summary>
        /// Set by _startPurchaseFailure and read when its popup is confirmed, to choose the age
        /// prompt over a plain failure report.
        /// </summary>
        private bool input_age_;
        private IapControl.delegateConfirm delegate_confirm_ = default(IapControl.delegateConfirm);
        private IapControl.delegateConfirmSuccess delegate_success_ = default(IapControl.delegateConfirmSuccess);

        /// <summary>
        /// Callbacks captured by the public calls; the response handlers invoke them without a null
        /// check, so the matching call must have stored them before its response arrives.
        /// </summary>
        private Action<ProductInfo[]> callback_fetch_product_list_success_ = default(Action<ProductInfo[]>);
        private Action callback_fetch_product_list_failure_ = default(Action);
        private Func<string, string, bool> callback_start_purchase_success_ = default(Func<string, string, bool>);
        private Action<InAppPurchaseControl.PURCHASE_START_RESULT> callback_start_purchase_failure_ = default(Action<InAppPurchaseControl.PURCHASE_START_RESULT>);
        private Action callback_complete_purchase_success_ = default(Action);
        private Action<InAppPurchaseControl.PURCHASE_COMPLETE_RESULT> callback_complete_purchase_failure_ = default(Action<InAppPurchaseControl.PURCHASE_COMPLETE_RESULT>);

        public delegateConfirm delegate_confirm {
            get
            {
                return this.delegate_confirm_;
            }
            set
            {
                this.delegate_confirm_ = value;
            }
        }
        public delegateConfirmSuccess delegate_success
        {
            get
            {
                return this.delegate_success_;
            }
            set
            {
                this.delegate_success_ = value;
            }
        }

        /// <summary>
        /// Outcome given to the complete-purchase failure callback once its popup is confirmed; set
        /// in _completePurchaseFailure and reset to none at the start of _completePurchaseApple.
        /// </summary>
        private InAppPurchaseControl.PURCHASE_COMPLETE_RESULT complete_purchase_error_result_ = InAppPurchaseControl.PURCHASE_COMPLETE_RESULT.none;
        /// <summary>
        /// Default popup text for every failure path whose response has no exception message, not
        /// only the product list.
        /// </summary>
        private string get_product_list_failure_message_ = "商品データの取得に失敗しました。";

        /// <summary>
        /// Replaces the connector with a new one and clears every callback, so requests made
        /// after this call use the new connector.
        /// </summary>
        public void initialize() {
            this.connector_ = new ConnectBase();
            this.delegate_confirm_ = null;
            this.delegate_success_ = null;

            this.callback_fetch_product_list_success_ = null;
            this.callback_fetch_product_list_failure_ = null;

            this.callback_start_purchase_success_ = null;
            this.callback_start_purchase_failure_ = null;

            this.callback_complete_purchase_success_ = null;
            this.callback_complete_purchase_failure_ = null;
        }

        /// <summary>
        /// 商品リストの取得開始します。
        /// </summary>
        public override bool FetchProductList(Action<ProductInfo[]> in_success, Action in_failure) {

            // Stored before the request so _getProductList, the store wait coroutine and the popup
            // handler can reach them later.
            this.callback_fetch_product_list_success_ = in_success;
            this.callback_fetch_product_list_failure_ = in_failure;

            // The returned bool is the connector's result for sending the request, not the product
            // list; the list arrives later in _getProductList.
            return connector_.Request(IapCpProductListRequest.Create(iap_config_.platform_id, iap_config_.store_id), _getProductList, false,
                                        _getProductListFailure);
        }

        /// <summary>
        /// 商品のIAP購入を開始します。
        /// </summary>
        public override bool StartPurchase(string in_product_id, Func<string, string, bool> in_success, Action<InAppPurchaseControl.PURCHASE_START_RESULT> in_failure) {

            this.callback_start_purchase_success_ = in_success;
            this.callback_start_purchase_failure_ = in_failure;

            // Buttons stay disabled until a later handler re-enables them, for example after a
            // failure popup or the age prompt is dismissed.
            Singleton<IapFacade>.instance.setButtonEnable(false);

            // OnSingletonAwake sets platform_id 2 for Android and for every platform other than
            // iPhone, so those all take the Google request.
            if (iap_config_.platform_id == 2) { //Android
                return connector_.Request(IapStartIapPurchaseGoogleRequest.Create(iap_config_.language, iap_config_.platform_id, iap_config_.store_id,
                                                    iap_config_.bundle_id, in_product_id),
                                                    _startPurchaseGoogle, false,
                                                    _startPurchaseFailure);
            }
            else {  //それ以外
                return connector_.Request(IapStartIapPurchaseAppleRequest.Create(iap_config_.language, iap_config_.platform_id, iap_config_.store_id,
                                                    iap_config_.bundle_id, in_product_id),
                                                    _startPurchaseApple, false,
                                                    _startPurchaseFailure);
            }
        }

        /// <summary>
        /// 購入開始のキャンセルをします。
        /// </summary>
        public void StartPurchaseCancel() {
            // Reports the cancel as a plain error through the same callback a failed start uses;
            // nothing is sent and the buttons are not re-enabled here.
            if (this.callback_start_purchase_failure_ != null)
            {
                this.callback_start_purchase_failure_(PURCHASE_START_RESULT.error);
            }
        }

        /// <summary>
        /// ある商品のIAP購入処理を終了します。
        /// </summary>
        public override bool CompletePurchase(string in_transaction_id, string in_receipt_encoded, bool in_is_leftover_transaction,
                            Action in_success, Action<InAppPurchaseControl.PURCHASE_COMPLETE_RESULT> in_failure) {


            this.callback_complete_purchase_success_ = in_success;
            this.callback_complete_purchase_failure_ = in_failure;

            Singleton<IapFacade>.instance.setButtonEnable(false);

            // The server receives the leftover flag as an integer: true becomes 1, false 0.
            int nLeftover = (in_is_leftover_transaction) ? 1 : 0;

            if (iap_config_.platform_id == 2) { //Android
                return connector_.Request(IapCompleteIapPurchaseGoogleRequest.Create(iap_config_.language, iap_config_.platform_id, iap_config_.store_id, iap_config_.bundle_id,
                                            in_transaction_id, in_receipt_encoded, nLeftover),
                                            _completePurchaseGoogle, false,
                                            _completePurchaseFailure);
            }
            else {  //それ以外
                return connector_.Request(IapCompleteIapPurchaseAppleRequest.Create(iap_config_.language, iap_config_.platform_id, iap_config_.store_id, iap_config_.bundle_id,
                                            in_transaction_id, in_receipt_encoded, nLeftover),
                                            _completePurchaseApple, false,
                                            _completePurchaseFailure);
            }
        }

        override protected void OnSingletonAwake() {
            base.OnSingletonAwake();

            //プラットフォームによって分ける
            iap_config_.language = 0;
            iap_config_.bundle_id = BundleInfo.GetBundleIdentifier();

            // Android and iPhone get their own platform and store ids (2 and 1); any other
            // platform falls back to the Android ids.
            if (UnityEngine.Application.platform == RuntimePlatform.Android) {
                iap_config_.platform_id = 2;
                iap_config_.store_id = 2;
            }
            else if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer) {
                iap_config_.platform_id = 1;
                iap_config_.store_id = 1;
            }
            else {
                iap_config_.platform_id = 2;
                iap_config_.store_id = 2;
            }

            // Base class field set to _failedMessage, which logs and re-enables the facade
            // buttons.
            this.m_failed_message_deleage_ = this._failedMessage;

        }

        private void _getProductList(bool in_success, ServerWebResponse in_response) {

            // The popped status is kept in server_state so the OK handler of a later popup can
            // pass it to callFailureEvent.
            GameSystem.instance.cliant_comm.server_state = ServerComm.PopStatus();

            if (in_success && in_response.IsSuccess()) {

                IapCpProductListResponse response = in_response as IapCpProductListResponse;

                // Copies each server product into a ProductInfo in the same order, turning the
                // numeric price into a string.
                ProductInfo[] plist = Array.ConvertAll<CpProductData, ProductInfo>(response.product_list, id =>
                    {
                        ProductInfo pinfo = new ProductInfo();
                        pinfo.productID = id.product_id;
                        pinfo.name = id.item_name;
                        pinfo.addCpBuy = id.add_cp_buy;
                        pinfo.addCpFree = id.add_cp_free;
                        pinfo.price = id.price.ToString();
                        pinfo.group_id = id.group_id;
                        return pinfo;
                    }
                  );

                // Without a facade neither the store wait nor the banner runs, so the caller's
                // success callback does not fire on this path.
                if (Singleton<IapFacade>.instance != null)
                {
                    StartCoroutine(_waitGetStoreList(plist));
                    Singleton<IapFacade>.instance.setBanner(response.banner_image_file);
                }

            }
            else {

                _getProductListFailure(in_response);
                return;

            }
        }


        private IEnumerator _waitGetStoreList(ProductInfo[] in_product_base_list)
        {

             foreach(ProductInfo product in in_product_base_list)
             {
                 Debug.Log("name:" + product.name + " groupid:" + product.group_id + " id:" + product.productID);
            }

             // The caller receives the server list first, before the store has been checked.
             callback_fetch_product_list_success_(in_product_base_list);

             // Up to 15 seconds, counted down by Time.deltaTime once per frame: at 60 fps that is
             // about 900 checks of IsPrepared.
             float wait_time_ = 15.0f;

             // Loading is shown and store data requested only when the store is not already
             // prepared.
             if (IsPrepared() == false)
             {
                 GameSystem.instance.loading.StartShortLoading();
                 RequestProductsDataExternal();
             }

             while (wait_time_ > 0.0f)
             {
                 if (IsPrepared() == true)
                 {
                     GameSystem.instance.loading.EndLoading();
                     break;
                 }

                 wait_time_ -= Time.deltaTime;
                 yield return null;
             }

             // The list handed to the facade comes from the store through GetProductInfo, not from
             // the server list.
             if (IsPrepared() == true)
             {

                 System.Collections.Generic.List<ProductInfo> pinfolist = new System.Collections.Generic.List<ProductInfo>();
                 SingletonBase<InAppPurchaseControl>.Instance.GetProductInfo(ref pinfolist);
                 
                 Singleton<IapFacade>.instance.settingCpList(pinfolist.ToArray(), _selectProductId);
                 Singleton<IapFacade>.instance.setButtonEnable(true);

             }
             else
             {
                 // Timeout: loading is closed and the fixed failure message shown, and its OK goes
                 // through _pushProductListError.
                 GameSystem.instance.loading.EndLoading();
                 _openPopupWindow(get_product_list_failure_message_, _pushProductListError);
             }
        }

        private void _selectProductId(ProductInfo in_list) 
        {

            
        }

        private bool _getProductListFailure(ServerWebResponse in_response)
        {
            Debug.LogError("_getProductListFailure Failure = " + (in_response != null && in_response.exception != null ? in_response.exception.Message : string.Empty));
            string str = get_product_list_failure_message_; //"商品データの取得に失敗しました。]"

            // An exception message on the response replaces the default text.
            if (in_response.exception != null)
            {
                str = in_response.exception.Message;
            }
            _openPopupWindow(str, _pushProductListError);
            return true;
        }

        /// <summary>
        /// Bound to the popup's OK button and the Android back key; the caller's failure callback
        /// runs only when callFailureEvent accepts the stored server state, while the sound plays
        /// either way.
        /// </summary>
        private void _pushProductListError(tk2dButton in_source)
        {
            Singleton<IapFacade>.instance.unregisterAndroidBackKeyDelegate();
            if (GameSystem.instance.cliant_comm.callFailureEvent(GameSystem.instance.cliant_comm.server_state))
            {
                callback_fetch_product_list_failure_();
            }
            Singleton<IapFacade>.instance.playSe("select");
        }

        private void _startPurchaseGoogle(bool in_success, ServerWebResponse in_response) 
        {

            // Both store variants pass item_id and uniq_id to _startPurchase; a false success flag
            // or an unsuccessful response goes to the shared failure path.
            if (in_success && in_response.IsSuccess()) 
            {
                IapStartIapPurchaseGoogleResponse response = in_response as IapStartIapPurchaseGoogleResponse;
                _startPurchase(response.item_id, response.uniq_id);
            }
            else 
            {
                _startPurchaseFailure(in_response);
                return;
            }
        }

        private void _startPurchaseApple(bool in_success, ServerWebResponse in_response)
        {

            if (in_success && in_response.IsSuccess()) 
            {

                IapStartIapPurchaseAppleResponse response = in_response as IapStartIapPurchaseAppleResponse;
                _startPurchase(response.item_id, response.uniq_id);
            }
            else 
            {

                _startPurchaseFailure(in_response);
                return;
            }
        }

        private void _startPurchase(string in_item_id, string in_uniq_id) 
        {
            // The caller's callback decides whether the store purchase goes ahead; a false result
            // is only logged, and the buttons disabled in StartPurchase stay disabled.
            if (!callback_start_purchase_success_(in_item_id, in_uniq_id))
            {
                Debug.Log("***** callback_start_purchase_success_ == false *****");
            }
        }


        private bool _startPurchaseFailure(ServerWebResponse in_response)
        {

            Debug.LogError("_startPurchaseFailure Failure = " + (in_response != null && in_response.exception != null ? in_response.exception.Message : string.Empty));

            GameSystem.instance.cliant_comm.server_state = ServerComm.PopStatus();
            string str = get_product_list_failure_message_;

            if (in_response.exception != null)
            {
                str = in_response.exception.Message;
            }
            // The popup opens before input_age_ is set, but its handler reads the flag only after
            // the player confirms.
            _openPopupWindow(str, _pushStartPurchaseError);

            // Response code 50208 makes the OK handler open the age prompt instead of reporting
            // failure; any other code clears a flag left by an earlier attempt.
            if (in_response.res_code == 50208) 
            {
                input_age_ = true;
            }
            else
            {
                input_age_ = false;
            }

            return true;
        }

        private void _pushStartPurchaseError(tk2dButton in_source)
        {
            Singleton<IapFacade>.instance.unregisterAndroidBackKeyDelegate();
            if (GameSystem.instance.cliant_comm.callFailureEvent(GameSystem.instance.cliant_comm.server_state))
            {
                if (input_age_)
                {
                    // The caller's failure callback is deferred to _delegateAgeResult, which
                    // either reports it or sends the age change.
                    Singleton<IapFacade>.instance.inputAge(_delegateAgeResult);
                }
                else
                {
                    callback_start_purchase_failure_(PURCHASE_START_RESULT.error);

                    Singleton<IapFacade>.instance.setButtonEnable(true);
                }
            }
            Singleton<IapFacade>.instance.playSe("select");
        }



        private void _delegateAgeResult(int in_year, int in_mouth)
        {
            // A zero year or month counts as no age given: failure is reported and buttons
            // re-enabled without a request.
            if (in_year == 0 || in_mouth == 0)
            {
                callback_start_purchase_failure_(PURCHASE_START_RESULT.error);
                Singleton<IapFacade>.instance.setButtonEnable(true);

                 return;
            }
            Debug.Log("in_year:" + in_year + " in_mouth:" + in_mouth);
            // Unlike the other requests, no failure handler is passed here; _userAgeChangeExec
            // handles both its success and failure branches.
            connector_.Request(IapUserAgeChangeExecRequest.Create(in_year,in_mouth), _userAgeChangeExec, true);

        }

        private void _userAgeChangeExec(bool in_success, ServerWebResponse in_response)
        {
            GameSystem.instance.cliant_comm.server_state = ServerComm.PopStatus();
            if (in_success && in_response.IsSuccess())
            {
                IapUserAgeChangeExecResponse response = in_response as IapUserAgeChangeExecResponse;
                string str = "無制限";

                // A negative limit keeps the unlimited text; 0 or more is shown as a monthly yen
                // amount, so limit 5000 yields a line with 5000 yen per month.
                if (0 <= response.limit)
                {
                    str = "一か月 " + response.limit + " 円";
                }

                _openPopupWindow("購入上限：" + str, _userAgeChangeExecResault);

            }
            else
            {
                string str = get_product_list_failure_message_;

                if (in_response.exception != null)
                {
                    str = in_response.exception.Message;
                }

                _openPopupWindow(str, _userAgeChangeExecResault);
            }
        }

        private void _userAgeChangeExecResault(tk2dButton in_source)
        {
            // Even after a successful age change the caller receives an error, so the purchase has
            // to be started again.
            if (GameSystem.instance.cliant_comm.callFailureEvent(GameSystem.instance.cliant_comm.server_state))
            {
                callback_start_purchase_failure_(PURCHASE_START_RESULT.error);
                Singleton<IapFacade>.instance.unregisterAndroidBackKeyDelegate();
                Singleton<IapFacade>.instance.setButtonEnable(true);
            }
            Singleton<IapFacade>.instance.playSe("select");
        }



        private void _completePurchaseGoogle(bool in_success, ServerWebResponse in_response) 
        {
            Singleton<IapFacade>.instance.setButtonEnable(false);

            if (in_success && in_response.IsSuccess()) 
            {
                Debug.Log("***** _completePurchaseGoogle::success *****");
                IapCompleteIapPurchaseGoogleResponse response = in_response as IapCompleteIapPurchaseGoogleResponse;

                // Transaction held by the base class for the purchase being completed; its
                // productID finds the store product whose price is tracked.
                TransactionInfo tinfo = base.CurrentTransactionInfo;

                InAppPurchase.ProductInfo pinfo = new InAppPurchase.ProductInfo();

                SingletonBase<InAppPurchaseControl>.Instance.GetProductInfo(ref pinfo, tinfo.productID);

                int price = 0;

                // Strips every non-digit before parsing: a store price of "¥1,200" becomes "1200"
                // and then 1200; text with no digits, or too many to fit an int, makes TryParse
                // fail and leaves price at 0.
                Regex regex = new Regex("[^0-9]");

                string temp = regex.Replace(pinfo.price, string.Empty);

                int.TryParse(temp, out price);

                Debug.Log("price:" + price);

                // Order is the caller's completion callback, then analytics, then
                // delegate_success_, which must already be assigned through the delegate_success
                // property.
                callback_complete_purchase_success_();

                //アナリティクス
                MetapsAnalyticsScript.TrackPurchase(tinfo.productID, price, "JPY");

                delegate_success_(tinfo, response.cp, 0);
                Singleton<IapFacade>.instance.setButtonEnable(true);
            }
            else 
            {
                _completePurchaseFailure(in_response);
                return;
            }
        }

        private void _completePurchaseApple(bool in_success, ServerWebResponse in_response)
        {
            Singleton<IapFacade>.instance.setButtonEnable(false);
            // Cleared so that a result left by an earlier failure is not reported again.
            complete_purchase_error_result_ = PURCHASE_COMPLETE_RESULT.none;
         
            if (in_success && in_response.IsSuccess()) 
            {
                IapCompleteIapPurchaseAppleResponse response = in_response as IapCompleteIapPurchaseAppleResponse;

                TransactionInfo tinfo = base.CurrentTransactionInfo;
             
                InAppPurchase.ProductInfo pinfo = new InAppPurchase.ProductInfo();

                SingletonBase<InAppPurchaseControl>.Instance.GetProductInfo(ref pinfo, tinfo.productID);

                int price = 0;

                Regex regex = new Regex("[^0-9]");

                string temp = regex.Replace(pinfo.price, string.Empty);

                int.TryParse(temp, out price);

                Debug.Log("price:" + price);

                callback_complete_purchase_success_();

                //アナリティクス
                MetapsAnalyticsScript.TrackPurchase(tinfo.productID, price, "JPY");

                delegate_success_(tinfo, response.cp, 0);
                Singleton<IapFacade>.instance.setButtonEnable(true);

            }
            else 
            {
               
                _completePurchaseFailure(in_response);
                return;
            }
        }

        private bool _completePurchaseFailure(ServerWebResponse in_response) 
        {
            Debug.Log("_completePurchaseFailure:call.");
            Debug.Log(new System.Diagnostics.StackTrace().ToString());
            // Response code 301 maps to iap_error and any other failure to error; the value waits
            // in the field until the popup is confirmed.
            complete_purchase_error_result_ = PURCHASE_COMPLETE_RESULT.error;
            if (in_response.res_code == 301)
            {
                complete_purchase_error_result_ = PURCHASE_COMPLETE_RESULT.iap_error;
            }
            if (in_response.res_code == 301)
            {
                complete_purchase_error_result_ = PURCHASE_COMPLETE_RESULT.iap_error;
            }

            GameSystem.instance.cliant_comm.server_state = ServerComm.PopStatus();
            string str = get_product_list_failure_message_;

            if (in_response.exception != null)
            {
                str = in_response.exception.Message;
            }
            _openPopupWindow(str, _pushCompletePurchaseError);

            return true;
        }

        private void _pushCompletePurchaseError(tk2dButton in_source)
        {
            Debug.Log("_completePurchaseFailure:call.");
            Debug.Log(new System.Diagnostics.StackTrace().ToString());
            Singleton<IapFacade>.instance.unregisterAndroidBackKeyDelegate();
            Singleton<IapFacade>.instance.playSe("select");
            if (GameSystem.instance.cliant_comm.callFailureEvent(GameSystem.instance.cliant_comm.server_state))
            {
                // Buttons are re-enabled here only for iap_error; for a plain error they are left
                // disabled by this handler.
                callback_complete_purchase_failure_(complete_purchase_error_result_);
                if (complete_purchase_error_result_ == PURCHASE_COMPLETE_RESULT.iap_error)
                {
                    Singleton<IapFacade>.instance.setButtonEnable(true);
                }
            }
            
        }

        private void _failedMessage() 
        {
            Debug.Log("----- _failedMessage -----");
            Singleton<IapFacade>.instance.setButtonEnable(true);
        }

        /// <summary>
        /// Opens a single-OK popup, disables the facade buttons and routes the Android back key to
        /// the same handler as OK; the push handlers unregister that back-key delegate again.
        /// </summary>
        private void _openPopupWindow(string in_message, tk2dButton.ButtonHandlerDelegate in_push) {
            Singleton<IapFacade>.instance.registerAndroidBackDelegate();
            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_type_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            button_type_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, in_push));
            GameSystem.instance.popup_window.Open(in_message, button_type_list);
            Singleton<IapFacade>.instance.setButtonEnable(false);
            Singleton<IapFacade>.instance.setAndroidBackKeyDelegate(in_push);
        }
    }
}
