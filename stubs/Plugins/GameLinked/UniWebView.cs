// Stand-in for UniWebView (the web view plug-in): no browser. Load keeps the URL and the load-complete
// event follows on the next frame; Show and Hide keep visibility. Written from the callers in src/, not
// the real library. Built with src/ (Game.csproj) because its insets event takes the game's
// UniWebViewOrientation.
using System.Collections.Generic;
using UnityEngine;

public struct UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}

/// <summary>A message from the page, "uniwebview://path?key=value&amp;key2=value2".</summary>
public class UniWebViewMessage
{
	public string rawMessage { get; private set; }
	public string scheme { get; private set; }
	public string path { get; private set; }
	public Dictionary<string, string> args { get; private set; }

	public UniWebViewMessage(string raw)
	{
		rawMessage = raw;
		args = new Dictionary<string, string>();
		string rest = raw;
		int s = rest.IndexOf("://");
		if (s >= 0) {
			scheme = rest.Substring(0, s);
			rest = rest.Substring(s + 3);
		}
		int q = rest.IndexOf('?');
		path = System.Uri.UnescapeDataString(q >= 0 ? rest.Substring(0, q) : rest);
		if (q < 0) return;
		foreach (var pair in rest.Substring(q + 1).Split('&')) {
			if (pair.Length == 0) continue;
			int e = pair.IndexOf('=');
			string k = System.Uri.UnescapeDataString(e >= 0 ? pair.Substring(0, e) : pair);
			args[k] = e >= 0 ? System.Uri.UnescapeDataString(pair.Substring(e + 1)) : string.Empty;
		}
	}
}

public static class UniWebViewHelper
{
	public static int screenWidth { get { return Screen.width; } }
	public static int screenHeight { get { return Screen.height; } }
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate UniWebViewEdgeInsets InsetsForScreenOrientationDelegate(UniWebView webView, UniWebViewOrientation orientation);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event InsetsForScreenOrientationDelegate InsetsForScreenOreitation;

	public string url;
	public bool visible { get; private set; }
	public bool transparentBackground { get; private set; }
	private bool load_pending_;

	public void SetTransparentBackground(bool transparent) { transparentBackground = transparent; }

	/// <summary>
	/// Unlike UniWebView, which loads the URL in a native web view, this stub only logs it; the
	/// next Update raises OnLoadComplete with success true and no error, whatever the URL holds.
	/// </summary>
	public void Load()
	{
		Debug.Log("[UniWebView] load " + url);
		load_pending_ = true;
	}

	/// <summary>
	/// Show and Hide only set the visible flag here; UniWebView puts its native view on or off the
	/// screen.
	/// </summary>
	public void Show() { visible = true; }
	public void Hide() { visible = false; }

	private void Update()
	{
		if (!load_pending_) return;
		load_pending_ = false;
		if (OnLoadComplete != null) OnLoadComplete(this, true, null);
	}
}
