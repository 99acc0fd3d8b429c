using UnityEngine;

/// <summary>
/// Holds the address of one page (url_path, set by the scene from system data) and starts loading
/// it into its WebViewControl; the scene opens the control once it has loaded.
/// </summary>
public class WebViewConnecter : MonoBehaviour {
	[SerializeField]
	private WebViewControl web_view_control_ = null;

	/// <summary>url_path is a file name under WebView/ in the app's assets, not an address.</summary>
	[SerializeField]
	private bool is_load_streaming_assets_ = false;

	[SerializeField]
	private string url_path_ = string.Empty;

	public string url_path {
		get { return url_path_; }
		set { url_path_ = value; }
	}

	public void setWebViewSettingPreparation() {
		web_view_control_.setWebViewSetting(url_path_, is_load_streaming_assets_);
	}
}
