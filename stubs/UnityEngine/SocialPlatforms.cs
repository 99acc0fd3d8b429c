// Stand-in for the Unity engine (UnityEngine): Social and UnityEngine.SocialPlatforms. The local user is
// never signed in; achievements load empty and reports fail.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
public interface IAchievement
{
	string id { get; set; }
	double percentCompleted { get; set; }
	bool completed { get; }
	void ReportProgress(Action<bool> callback);
}
/// <summary>
/// Unity's IUserProfile also has isFriend, state and image; this stub keeps only userName and id.
/// </summary>
public interface IUserProfile { string userName { get; } string id { get; } }
public interface ILocalUser : IUserProfile
{
	void Authenticate(Action<bool> callback);
	bool authenticated { get; }
}
/// <summary>
/// Unity's ISocialPlatform also has user, score and leaderboard calls; this stub keeps only these
/// four members.
/// </summary>
public interface ISocialPlatform
{
	ILocalUser localUser { get; }
	void LoadAchievements(Action<IAchievement[]> callback);
	void ReportProgress(string achievementID, double progress, Action<bool> callback);
	void ShowAchievementsUI();
}
class LocalUser : ILocalUser
{
	public string userName { get { return ""; } }
	public string id { get { return "0"; } }
	public bool authenticated { get { return false; } }
	public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
}
class Local : ISocialPlatform
{
	readonly LocalUser user_ = new LocalUser();
	public ILocalUser localUser { get { return user_; } }
	public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }
	public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
	public void ShowAchievementsUI() { Debug.Log("Social.ShowAchievementsUI"); }
}
}

namespace UnityEngine
{
public static class Social
{
	static ISocialPlatform active_ = new Local();
	public static ISocialPlatform Active { get { return active_; } set { active_ = value ?? new Local(); } }
	public static ILocalUser localUser { get { return active_.localUser; } }
	public static void LoadAchievements(Action<IAchievement[]> callback) { active_.LoadAchievements(callback); }
	public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { active_.ReportProgress(achievementID, progress, callback); }
	public static void ShowAchievementsUI() { active_.ShowAchievementsUI(); }
}
}
