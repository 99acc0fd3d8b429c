/// <summary>
/// 報酬データ
/// </summary>
public class PrizeData
{
	/// <summary>
	/// type holds one of the PrizeData.Type values below.
	/// </summary>
	public int type;
	public int id;
	public int num;

	public static class Type {	// the values of type, as GameDef.PRIZE_TYPE_*
		/// <summary>
		/// Character is the same value as ANIMAL and Ability the same as ABILITY, so either name
		/// matches one type; GACHA_LOT reuses GameDef.PRIZE_TYPE_CP.
		/// </summary>
		public const int ANIMAL = GameDef.PRIZE_TYPE_CHARACTER, Character = ANIMAL, MATE = GameDef.PRIZE_TYPE_CHARACTER_GROWTH;
		public const int GACHA_LOT = GameDef.PRIZE_TYPE_CP, EVENT_POINT = GameDef.PRIZE_TYPE_EVENT_POINT, GOLD = GameDef.PRIZE_TYPE_GOLD;
		public const int ABILITY = GameDef.PRIZE_TYPE_ABILITY, Ability = ABILITY, BATTLE_PIECE = GameDef.PRIZE_TYPE_BATTLEPIECE;
	}
}
