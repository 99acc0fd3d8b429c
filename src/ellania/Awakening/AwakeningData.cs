using System.Collections.Generic;

namespace ellania.Awakening
{
	/// <summary>
	/// What the awakening screen has chosen: the base card, the cards used as materials (-1 where
	/// one is missing) and the evolve id sent with CardEvolve.
	/// </summary>
	public class AwakeningData
	{
		public CardData base_card_data;
		public List<long> material_instance_id_list = new List<long>();
		public int select_evolve_id;
	}
}
