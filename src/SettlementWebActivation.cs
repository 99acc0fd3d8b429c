/*
 * Opens the settlement-law web page whose address is held in the shared system data.
 */
using UnityEngine;

using ellania;

public class SettlementWebActivation : MonoBehaviour
{
	void _open()
	{
		Application.OpenURL( GameSystem.instance.system_data.settlement_law_web_url );
	}
}
