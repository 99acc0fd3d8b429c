namespace ellania
{
	/// <summary>
	/// One side's PvP battle result: the party's remaining hp, its survivors and the damage it dealt.
	/// </summary>
	public class PvPResultData
	{
		public int all_hp_;
		public int survivor_;
		public int add_damage_;
	}
}
