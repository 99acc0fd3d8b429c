/*
 * Resets and shows the license panel, and fades the backdrop to black at alpha 128 of 255.
 */
using UnityEngine;

namespace ellania.Menu
{
	public class MenuLicenseButton : MonoBehaviour
	{
		[SerializeField]
		private MenuLicenseObject license_object_;
		
		[SerializeField]
		private FadeQuad fade_;
		
		private void _push()
		{
			license_object_.reset();
			license_object_.gameObject.SetActive( true );
			
			fade_.FadeColorTo( new Color32(0,0,0,128));
		}
	}
}
