using UnityEngine;

public class InquiryWebActivation : MonoBehaviour
{
	private void _openInquiry()
	{
		// Opens the inquiry page in the device's external browser.
		Application.OpenURL( "https://support.publisher.example/inquiry/index.html" );
	}
}
