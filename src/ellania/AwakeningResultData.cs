/*
 * Pairs a card's data before and after awakening; both start as new CardData objects.
 */
using UnityEngine;

namespace ellania
{
	namespace Awakening
	{
		public class AwakeningResultData
		{	
			public CardData before_data = new CardData();
			public CardData after_data = new CardData();
		}
	}
}
