/*
 * Returns an inspector-set message by popup type. OverLockCount uses index 0, so message_ needs at
 * least one entry.
 */
using UnityEngine;

namespace ellania.CardList
{
	public class CardListPopup : MonoBehaviour 
	{
		[SerializeField]
		private string[] message_;
		
		public enum Type : int
		{
			OverLockCount = 0,
		}
		
		public string getMessage( Type type )
		{
			return message_[(int)type];
		}
	}

}  // namespace ellania.CardList
