/*
 * A plain data holder for two drama ids, prequel and sequel, with no behaviour.
 */
namespace ellania
{
	public class DebugQuestAdventureData
	{
		public int prequel_drama_id;
		public int sequel_drama_id;
	}
}
