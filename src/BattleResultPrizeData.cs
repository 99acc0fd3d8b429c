/// <summary>
/// Pairs a prize record with a card record in one holder.
/// </summary>
public class BattleResultPrizeData
{
		public PrizeData prize_data_;
		
		public CardData card_data_;
}
