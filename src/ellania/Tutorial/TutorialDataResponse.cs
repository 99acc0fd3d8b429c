/*
 * Plain data holder pairing a quest ID array with drama data.
 */
using ellania.Adventure;

namespace ellania.Tutorial
{
	/// <summary>
	/// クエストエントリーデータ
	/// </summary>
	public class TutorialDataResponse {
		public int[] quest_id_;
		public DramaData[] drama_data_list_;
	}
}
