using UnityEngine;

/// <summary>
/// A web page shown over a scene through UniWebView. setWebViewSetting starts loading the page
/// (WebViewConnecter calls it), the scene opens it once is_load_end is set, and it closes from the
/// page ("Close") or by forcedClose; is_close then tells the scene that it is gone.
/// A jump from the page to another screen first calls push_callback_, so the scene can lock itself.
/// </summary>
public class WebViewControl : MonoBehaviour {
	public delegate void PushCallback();

	public PushCallback push_callback_;

	protected UniWebView uni_web_view_;
	protected bool is_load_end_;
	protected bool is_open_;

	public bool is_load_end { get { return is_load_end_; } }
	public bool is_close { get { return !is_open_; } }

	public virtual void setWebViewSetting(string in_url_path, bool in_load_streaming_assets) {
		if (uni_web_view_ != null) {
			Close(uni_web_view_);
		}
		is_load_end_ = false;
		is_open_ = false;

		uni_web_view_ = gameObject.AddComponent<UniWebView>();
		uni_web_view_.OnReceivedMessage += OnReceivedMessage;
		uni_web_view_.OnLoadComplete += OnLoadComplete;
		uni_web_view_.OnWebViewShouldClose += OnWebViewShouldClose;

		if (in_load_streaming_assets) {
			uni_web_view_.url = "file:///android_asset/WebView/" + in_url_path + ".html";
		} else {
			uni_web_view_.url = in_url_path;
		}
		uni_web_view_.Load();
	}

	/// <summary>Shows the loaded page; calling it again while open does nothing.</summary>
	public void open() {
		if (uni_web_view_ == null || !is_load_end_ || is_open_) {
			return;
		}
		uni_web_view_.Show();
		is_open_ = true;
	}

	/// <summary>Hides the page for a while (a popup over it); open shows it again.</summary>
	public void hide() {
		if (uni_web_view_ == null) {
			return;
		}
		uni_web_view_.Hide();
		is_open_ = false;
	}

	public void forcedClose() {
		if (uni_web_view_ != null) {
			Close(uni_web_view_);
		}
		is_load_end_ = false;
		is_open_ = false;
	}

	protected void Close(UniWebView web_view) {
		web_view.Hide();
		web_view.OnReceivedMessage -= OnReceivedMessage;
		web_view.OnLoadComplete -= OnLoadComplete;
		web_view.OnWebViewShouldClose -= OnWebViewShouldClose;
		Destroy(web_view);

		uni_web_view_ = null;
		is_load_end_ = false;
		is_open_ = false;
	}

	void OnLoadComplete(UniWebView web_view, bool success, string error_message) {
		if (success) {
			is_load_end_ = true;
		} else {
			Debug.Log("Something wrong in webview loading: " + error_message);
		}
	}

	void OnReceivedMessage(UniWebView web_view, UniWebViewMessage message) {
		Debug.Log(message.rawMessage);

		if (message.path == "Close") {
			Close(web_view);
		} else if (message.path == "Jump") {
			if (message.args["Type"] == "0") {
				// 別画面へ: 先にシーン側をロックさせる
				if (push_callback_ != null) {
					push_callback_();
				}
				Close(web_view);
				_jumpScene(message.args["Name"]);
			} else if (message.args["Type"] == "1") {
				setWebViewSetting(message.args["Url"], false);
			} else if (message.args["Type"] == "2") {
				Application.OpenURL(message.args["Url"]);
			}
		}
	}

	/// <summary>The same page names as the home banner (BannerWebViewControl).</summary>
	void _jumpScene(string in_name) {
		GameData game_data = GameSystem.instance.game_data;
		switch (in_name) {
		case "gasha":		GameSystem.scene_manager.setScene("Gasha", null); break;
		case "shop":		GameSystem.scene_manager.setScene("Shop", null); break;
		case "raidboss":	GameSystem.scene_manager.setScene("RaidBoss", game_data.raid_event_info_); break;
		case "menu":		GameSystem.scene_manager.setScene("Menu", null); break;
		case "anime":		GameSystem.scene_manager.setScene("AnimeArchive", null); break;
		case "pvp":
			if (game_data.user_data.pvp_open != 0) GameSystem.scene_manager.setScene("PvP", null);
			break;
		case "boss":
			if (game_data.user_data.bossbattle_open != 0) GameSystem.scene_manager.setScene("BossSystem", null);
			break;
		}
	}

	bool OnWebViewShouldClose(UniWebView web_view) {
		Close(web_view);
		return true;
	}
}
