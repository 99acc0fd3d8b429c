using UnityEngine;

/// <summary>
/// Opens a page in the device browser; the subclass sets open_web_url_ before calling openWeb.
/// </summary>
public class WebActivationBase : MonoBehaviour
{
	protected string open_web_url_ = string.Empty;

	protected void openWeb()
	{
		Application.OpenURL(open_web_url_);
	}
}
