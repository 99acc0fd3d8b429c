/*
 * Layout component for the handover notice popup; it adds nothing to PopupWindowParameter.
 */
using UnityEngine;
using HutongGames;

namespace ellania.Title
{
	public class HandoverAnnounce : PopupWindowParameter
	{
		//[Interface] none
	}
}
