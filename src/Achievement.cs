using System.Collections.Generic;

/// <summary>
/// The game's achievements, reported to the social platform by their id names.
/// </summary>
public class Achievement
{
	public enum AchievementID
	{
		TUTORIAL_CLEAR,
		STORY1_CLEAR,
		STORY2_CLEAR,
		STORY3_CLEAR,
		STORY4_CLEAR,
		STORY5_CLEAR,
		PLAYER_RANK_10,
		PLAYER_RANK_20,
		PLAYER_RANK_30,
		PLAYER_RANK_50,
		PVP_RANK_10,
		PVP_RANK_20,
	}

	public bool ReportAchievements(List<AchievementID> in_id_list)
	{
		string[] ids = in_id_list.ConvertAll(id => id.ToString()).ToArray();
		return SingletonBase<SocialPlatformManager>.Instance.ReportAchievements(ids);
	}
}
