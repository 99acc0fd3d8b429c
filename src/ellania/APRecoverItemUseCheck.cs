/*
 * Popup parameter type that adds nothing to its base class.
 */
using UnityEngine;

namespace ellania
{
	public class APRecoverItemUseCheck : PopupWindowParameter
	{
	}
}
