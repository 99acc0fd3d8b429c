namespace ellania.CharacterDictionary
{
	/// <summary>
	/// Dictionary filter: the academy of a character is its base_id / 1000000; All shows every one.
	/// The filter state cycles through the names after All, so the order is the academy number.
	/// </summary>
	public enum Academy
	{
		All = 0,
		Academy1,
		Academy2,
		Academy3,
	}
}
