/*
 * Popup parameter type that adds nothing to its base class.
 */
using UnityEngine;

namespace ellania
{
	namespace Map
	{
		public class FreeQuestMissonCheck : PopupWindowParameter
		{
		
		}
	}
}
