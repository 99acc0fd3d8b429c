/*
 * Opens the charges-law web page whose address is held in the shared system data.
 */
using UnityEngine;

using ellania;

public class SCTLWebActivation : MonoBehaviour
{
	void _open()
	{
		Application.OpenURL( GameSystem.instance.system_data.charges_law_url );
	}
}
