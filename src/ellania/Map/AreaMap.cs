namespace ellania.Map
{
	/// <summary>
	/// The area map's names for the events that a quest result reports (ResultEventData.type,
	/// kept in GameData.result_event_data_ and read by the map's notice states).
	/// </summary>
	public class AreaMap
	{
		public enum EventType
		{
			ChapterClear,	// the chapter was cleared: MapNoticeChapterClearState shows the cut-in
			NextMap,		// the next main quest is in another area: MapNoticeOtherAreaQuestEntryState
			MainEnd,		// the main story ended: MapNoticeMainQuestEndingState
		}
	}
}
