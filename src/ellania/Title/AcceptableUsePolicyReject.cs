/*
 * Layout component for the refusal popup; it adds nothing to PopupWindowParameter.
 */
using UnityEngine;

namespace ellania.Title
{
	public class AcceptableUsePolicyReject : PopupWindowParameter
	{
		//[Interface] none
	}
}
