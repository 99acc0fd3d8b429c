/*
 * Holds a card before and after awakening and is passed as the production scene's parameter.
 */
namespace ellania.AwakeningProduction
{
	public class AwakeningProductionData
	{
		public CardData before_card_data;
		public CardData after_card_data;
	}
}
