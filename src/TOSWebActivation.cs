/*
 * Opens the Android terms-of-service page through the platform's URL handler.
 */
using UnityEngine;

public class TOSWebActivation : MonoBehaviour
{
	private void _openTOS()
	{
		Application.OpenURL("http://mobile.tos-portal.example/kiyaku/android/");	//android
	}
}
