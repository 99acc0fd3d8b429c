/*
 * Drives a UniWebView that shows banner pages inside a screen rectangle marked by two anchor
 * transforms. setWebViewSetting creates or reuses the UniWebView component on this object, hooks
 * its callbacks the first time, sets the URL and starts loading, and OnLoadComplete then flags a
 * successful load. Pages answer through messages: "Close" tears the view down, while "Jump"
 * switches the game scene, loads a URL in a second WebViewControl, or opens the external browser.
 * Margins come from the anchors' screen positions whenever UniWebView asks for insets, and back
 * presses go to the home screen instead of closing the view.
 */
using UnityEngine;

using ellania.Portal;



public class BannerWebViewControl : WebViewControl {
    /// <summary>平常時のリサンプリング値</summary>
    const float downsampling = 1.15f;
    /// <summary>iPhone6+の縮尺モード時の指定値</summary>
    const int iphone6plus_zoom_mode_width_ = 375; // ポイント
    const int iphone6plus_zoom_mode_height_ = 667; // ポイント
    /// <summary>iPhone6+の縮尺モード時のリサンプリング値</summary>
    const float iphone6plus_zoom_mode_downsampling = 1.04f; // 倍率
    /// <summary>
    /// iPhone6の縮尺モード時の指定値
    /// </summary>
    const int iphone6_zoom_mode_width_ = 320; // ポイント
    const int iphone6_zoom_mode_height_ = 568; // ポイント
    /// <summary>iPhone6の縮尺モード時のリサンプリング値</summary>
    const float iphone6_zoom_mode_upsampling = 0.85f; // 倍率

    /// <summary>
    /// Camera used to project the two anchors into screen pixels for the web view's margins.
    /// </summary>
    [SerializeField] Camera main_camera_ = null;
    /// <summary>
    /// Together with lower_right_anchor_, marks the rectangle the web view should fill; only their
    /// world positions are read.
    /// </summary>
    [SerializeField] Transform upper_left_anchor_ = null;
    [SerializeField] Transform lower_right_anchor_ = null;

    /// <summary>
    /// Separate control that receives Type 1 jump URLs, so the linked page opens there rather than
    /// replacing this banner view.
    /// </summary>
    [SerializeField] WebViewControl web_view_control_ = null;

    public override void setWebViewSetting( string in_url_path, bool in_load_streaming_assets) {
        // A GameObject with an empty name gets no web view; the method returns before any state is
        // reset.
        if (name == string.Empty) {
            return;
        }

        // Both flags start false for every load; is_load_end_ becomes true only through
        // OnLoadComplete on success.
        is_load_end_ = false;
        is_open_ = false;

        // The component is reused when it already exists, and the five handlers are attached only
        // when it is added here, so calling this again on the same object does not subscribe them
        // twice.
        uni_web_view_ = GetComponent<UniWebView>();
        if (uni_web_view_ == null) {
            uni_web_view_ = gameObject.AddComponent<UniWebView>();
            uni_web_view_.OnReceivedMessage += OnReceivedMessage;
            uni_web_view_.OnLoadComplete += OnLoadComplete;
            uni_web_view_.OnWebViewShouldClose += OnWebViewShouldClose;
            uni_web_view_.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
            uni_web_view_.InsetsForScreenOreitation += InsetsForScreenOreitation;
            uni_web_view_.SetTransparentBackground(true);
        }
        // ここから下は引数によって差が出る
        if (in_load_streaming_assets)
        {
            uni_web_view_.url = "file:///android_asset/WebView/" + in_url_path + ".html";
        }
        else
        {
            uni_web_view_.url = in_url_path;
        }
        
        uni_web_view_.Load();
    }

    /// <summary>
    /// Webview を Close して消滅させる。
    /// </summary>
    /// <param name="web_view">対象の Webview</param>
    void Close(UniWebView web_view)
    {
        // Hides the view, removes the component, detaches the same five handlers added in
        // setWebViewSetting and drops the cached reference, so the next setWebViewSetting looks
        // the component up again.
        web_view.Hide();
        Destroy(web_view);
        web_view.OnReceivedMessage -= OnReceivedMessage;
        web_view.OnLoadComplete -= OnLoadComplete;
        web_view.OnWebViewShouldClose -= OnWebViewShouldClose;
        web_view.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
        web_view.InsetsForScreenOreitation -= InsetsForScreenOreitation;

        uni_web_view_ = null;
    }

    /// <summary>
    /// Webview のロード完了時に呼ばれる処理。
    /// </summary>
    /// <param name="web_view">対象の Webview</param>
    /// <param name="success">ロードの成功したか</param>
    /// <param name="error_message">ロード失敗時のエラーメッセージ</param>
    void OnLoadComplete(UniWebView web_view, bool success, string error_message)
    {
        // A failed load leaves is_load_end_ false and is only logged.
        if (success)
        {
            is_load_end_ = true;
        }
        else
        {
            Debug.Log("Something wrong in webview loading: " + error_message);
        }
    }

    /// <summary>
    /// Webview からメッセージを受信した時に呼ばれる処理。
    /// </summary>
    /// <param name="web_view">対象の Webview</param>
    /// <param name="message">Webview から送信された文字列</param>
    void OnReceivedMessage(UniWebView web_view, UniWebViewMessage message) {
        Debug.Log( message.rawMessage);

        if ( message.path == "Close") {
            Close( web_view);
        }
        else if ( message.path == "Jump") {
            // ゲーム内のクエスト以外へのジャンプ
            if (message.args["Type"] == "0") {
                // ゲーム内遷移時にポータルへのタップを無効にする
                if (this.push_callback_ != null) {
                    // Runs before the scene switch, and also for jumps that end up changing
                    // nothing, such as pvp while it is locked.
                    this.push_callback_();
                }
                
                // 各画面への遷移
                if (message.args["Name"] == "gasha") {
                    GameSystem.scene_manager.setScene( "Gasha", null);
                }
                else if (message.args["Name"] == "shop") {
                    GameSystem.scene_manager.setScene( "Shop", null);
                }
                else if (message.args["Name"] == "raidboss") {
                    // Only the raid boss scene gets a parameter, the current raid event info from
                    // game data.
                    GameSystem.scene_manager.setScene( "RaidBoss", GameSystem.instance.game_data.raid_event_info_);
                }
                else if (message.args["Name"] == "menu") {
                    GameSystem.scene_manager.setScene( "Menu", null);
                }
                else if (message.args["Name"] == "pvp") {
                    // PvP and the boss system open only when their user_data flags are non-zero;
                    // otherwise the jump does nothing after the callback.
                    if (GameSystem.instance.game_data.user_data.pvp_open != 0) {
                        GameSystem.scene_manager.setScene( "PvP", null);
                    }
                }
                else if (message.args["Name"] == "boss") {
                    if (GameSystem.instance.game_data.user_data.bossbattle_open != 0) {
                        GameSystem.scene_manager.setScene( "BossSystem", null);
                    }
                }
                else if (message.args["Name"] == "anime") {
                    GameSystem.scene_manager.setScene( "AnimeArchive", null);
                }
            }
            else if (message.args["Type"] == "1") {
                // 指定した Webview URL へのジャンプ
                string url  = message.args["Url"];

                // The URL goes to the other control as a network URL, not a streaming-asset name.
                web_view_control_.setWebViewSetting( url, false);

                // バナーの次のページにもステータスバー・ページャーを表示
                Singleton< ellania.Portal.HomeMain>.instance.setupInformation();
            }
            else if (message.args["Type"] == "2") {
                // ブラウザへのジャンプ
                string url = message.args["Url"];

                if ( 0 <= url.IndexOf( "https")) {
                    url = url.Replace( "https", "https://");
                }
                else if ( 0 <= url.IndexOf( "http")) {
                    url = url.Replace( "http", "http://");
                }

                Application.OpenURL( url);
            }
        }
    }

    /// <summary>
    /// Webview で実行した処理が終了した時に呼ばれる処理。
    /// </summary>
    /// <param name="web_view">対象の Webview</param>
    /// <param name="result">実行結果</param>
    void OnEvalJavaScriptFinished(UniWebView web_view, string result)
    {
    }

    /// <summary>
    /// Webview を終了する時に呼ばれる処理。
    /// </summary>
    /// <param name="web_view">対象の Webview</param>
    bool OnWebViewShouldClose(UniWebView web_view)
    {
        // Hands the back action to the home screen's back-key handler; returning false keeps
        // UniWebView from closing the view itself.
        Singleton< ellania.Portal.HomeMain>.instance.android_back_key.manualEventStart();

        return false;
    }

    /// <summary>
    /// iOSのみ。画面の向きが変更された時に呼ばれる処理。
    /// </summary>
    /// <param name="web_view">対象の Webview</param>
    /// <param name="orientation">画面の向き</param>
    /// <returns>マージン値</returns>
    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView web_view, UniWebViewOrientation orientation)
    {
        // The anchors are reprojected on every call, so the margins follow the current camera and
        // screen.
        Vector3 wv_upper_left = main_camera_.WorldToScreenPoint(upper_left_anchor_.position);
        Vector3 wv_lower_right = main_camera_.WorldToScreenPoint(lower_right_anchor_.position);

        return this._getWebViewEdgeInsets(wv_upper_left, wv_lower_right, 1, 1.0f, UniWebViewOrientation.Portrait);
    }

    /// <summary>
    /// 動的フルスクリーンオブジェクトに合わせたマージン値を返す。
    /// </summary>
    /// <param name="in_upper_left">Webview 左上位置指標</param>
    /// <param name="in_lower_right">Webview 右下位置指標</param>
    /// <param name="in_scaling">互換モードで実行されている時に反比例する値</param>
    /// <param name="in_sampling">リサンプリング値。倍率</param>
    /// <param name="orientation">画面の向き</param>
    /// <returns>マージン値</returns>
    UniWebViewEdgeInsets _getWebViewEdgeInsets(Vector3 in_upper_left, Vector3 in_lower_right, int in_scaling = 1, float in_sampling = 1.0f, UniWebViewOrientation orientation = UniWebViewOrientation.Portrait) {
        // Screen points have their origin at the lower left, so the four values are the gaps to
        // the top, left, bottom and right edges: with screenWidth 750, screenHeight 1334,
        // upper-left (20, 1200) and lower-right (730, 100) they come out as 134, 20, 100, 20.
        if (orientation == UniWebViewOrientation.Portrait)
        {
            // Any other scaling or sampling divides each anchor coordinate by in_scaling and
            // multiplies it by in_sampling before the same subtraction; e.g. x 100 with scaling 2
            // and sampling 1.15 gives 57.5, truncated to a left inset of 57.
            if (in_scaling == 1 && in_sampling == 1.0f)
            {
                return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenHeight - in_upper_left.y), (int)(in_upper_left.x), (int)(in_lower_right.y), (int)(UniWebViewHelper.screenWidth - in_lower_right.x));
            }
            else
            {
                // 互換モードと制約事項：Webview 左上位置比率、リサンプリング値を画面の向きから取得するように修正するまで、リサンプリングは効きません
                return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenHeight - in_upper_left.y / in_scaling * in_sampling), (int)(in_upper_left.x / in_scaling * in_sampling), (int)(in_lower_right.y / in_scaling * in_sampling), (int)(UniWebViewHelper.screenWidth - in_lower_right.x / in_scaling * in_sampling));
            }
        }
        else        // orientation == UniWebViewOrientation.LandscapeRight
        {
            // Uses the same formulas as the portrait branch, so the orientation argument does not
            // change the result.
            if (in_scaling == 1 && in_sampling == 1.0f)
            {
                return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenHeight - in_upper_left.y), (int)(in_upper_left.x), (int)(in_lower_right.y), (int)(UniWebViewHelper.screenWidth - in_lower_right.x));
            }
            else
            {
                // 互換モードと制約事項：Webview 左上位置比率、リサンプリング値を画面の向きから取得するように修正するまで、リサンプリングは効きません
                return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenHeight - in_upper_left.y / in_scaling * in_sampling), (int)(in_upper_left.x / in_scaling * in_sampling), (int)(in_lower_right.y / in_scaling * in_sampling), (int)(UniWebViewHelper.screenWidth - in_lower_right.x / in_scaling * in_sampling));
            }
        }
    }

    /// <summary>
    /// iPad Retina 判定。常に false を返す。
    /// </summary>
    /// <returns>Retina か</returns>
    bool _runningRetinaIPad()
    {
        return false;
    }

    /// <summary>
    /// iPhone6Plus と iPhone6 の縮尺モード判定。常に false を返す。
    /// </summary>
    /// <param name="orientation">画面の向き</param>
    /// <returns>互換モードか</returns>
    bool _checkIPhoneZoomMode(UniWebViewOrientation orientation = UniWebViewOrientation.Portrait)
    {
        return false;
    }
}
