namespace ellania.RaidBoss
{
	/// <summary>
	/// The raid entry limit types (event_info.limit_type); 0 means no limit.
	/// </summary>
	public static class RaidBossLimitWindow
	{
		public enum LimitType
		{
			kDestinationAcademy = 1,
			kSelectCharaGender = 2,
		}
	}
}
