using UnityEngine;

namespace ellania
{
	namespace Map
	{
		/// <summary>
		/// Layout for moving to a quest in another area; uses only base behavior.
		/// </summary>
		public class NextQuestToOtherArea : PopupWindowParameter
		{
		
		}
	}
}
