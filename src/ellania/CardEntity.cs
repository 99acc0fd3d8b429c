namespace ellania
{
	/// <summary>
	/// A card of the player with the master data it stands for: the character (card_type 0) or
	/// the ability (card_type 1) whose id is the card's base_id.
	/// </summary>
	public class CardEntity
	{
		public CardData			base_		= null;
		public CharacterBase	chara_		= null;
		public AbilityBase		ability_	= null;

		// A blank entity holds a blank card (ids 0), so an empty slot's reads of base_ see no card.
		public CardEntity()
		{
			base_ = new CardData();
		}

		public CardEntity(CardData in_data)
		{
			base_ = in_data;
			_calcStatus();
		}

		protected void _calcStatus()
		{
			chara_ = null;
			ability_ = null;
			if (base_ == null) {
				return;
			}
			if (base_.card_type == CardData.CardType.Character) {
				chara_ = GameSystem.master_storage.getCharacter(base_.base_id);
			} else if (base_.card_type == CardData.CardType.Ability) {
				ability_ = GameSystem.master_storage.getAbility(base_.base_id);
			}
		}
	}
}
