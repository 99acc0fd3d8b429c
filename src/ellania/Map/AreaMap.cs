namespace ellania.Map
{
	/// <summary>The area map's notices after a quest, by ResultEventData.type (GameDef.RESULT_EVENT_*).</summary>
	public static class AreaMap
	{
		public enum EventType { ChapterClear = GameDef.RESULT_EVENT_CHAPTER_CLEAR, NextMap = GameDef.RESULT_EVENT_NEXT_MAP, MainEnd = GameDef.RESULT_EVENT_QUEST_ALL_END }
	}
}
