/*
 * Opens one of two inspector-set URLs: the iOS one on iPhone players, the Android one on every
 * other platform.
 */
using UnityEngine;

public class WebActivation : MonoBehaviour
{
	public string android_url_ = string.Empty;
	public string ios_url_ = string.Empty;

	private void _open()
	{
		string url = android_url_;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			url = ios_url_;
		}
		Application.OpenURL(url);
	}
}
