using UnityEngine;
using System.Collections.Generic;
using ellania;
using UnityEngine.SocialPlatforms;

public class SocialPlatformManager : SingletonBase<SocialPlatformManager>
{
	private List<IAchievement> m_Achievements;

	public bool IsAvailable {
		get {
			return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
		}
	}

	public bool IsAuthenticated {
		get {
			return Social.localUser.authenticated;
		}
	}

	public List<IAchievement> Achievements {
		get {
			return m_Achievements;
		}
		set {
			m_Achievements = value;
		}
	}

	public bool IsAchievementBusy { get; set; }

	protected override void OnSingletonAwake ()
	{
		base.OnSingletonAwake ();
		#if !UNITY_EDITOR

		GooglePlayGames.PlayGamesPlatform.Activate ();
		GooglePlayGames.PlayGamesPlatform.Instance.Authenticate (
			(bool success) => {
			if (success) {
				LoadAchievements ();
			}
		},
			true);

		#endif
	}

	protected override void OnSingletonDestroy ()
	{
	}

	public void Auth ()
	{
		Social.localUser.Authenticate (
			(bool success) => {
			if (success) {
				LoadAchievements ();
			}
		});
	}


	public bool ReportAchievements (string[] achivementIDArray)
	{
		if (!IsAvailable || !IsAuthenticated) {
			return false;
		}

		if (IsAchievementBusy) {
			return false;
		}

		bool EnableReports = false;
		foreach (string achivementID in achivementIDArray) {
			IAchievement achivement = FindAchievementByID (achivementID);
			if (achivement == null || !achivement.completed) {
				Social.ReportProgress (achivementID, 100.0, (bool success) => {});
				EnableReports = true;
			}
		}
		if (EnableReports) {
			LoadAchievements ();
		}
		return true;
	}

	public void ShowAchievementUI ()
	{
		if (IsAuthenticated) {
			if (IsAvailable && IsAuthenticated) {
				Social.ShowAchievementsUI ();
			}
		} else {
			if (IsAvailable) {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {
						LoadAchievements ();
						Social.ShowAchievementsUI ();
					}
				});
			}
		}
	}

	public string[] GetCompleteAchievements ()
	{
		if (Achievements == null) {
			return new string[]{ };
		}
		List<IAchievement> completes = Achievements.FindAll (i => {
			return i.completed;
		});
		if (completes == null || completes.Count == 0) {
			return new string[]{ };
		}
		return completes.ConvertAll (i => i.id).ToArray ();
	}

	public void ResetAchievements ()
	{
	}

	public void SignOut ()
	{
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut ();
	}

	private void LoadAchievements ()
	{
		IsAchievementBusy = true;
		Social.LoadAchievements ((IAchievement[] achievements) => {
			Achievements = new List<IAchievement>(achievements);
			IsAchievementBusy = false;
		});
	}

	private IAchievement FindAchievementByID (string id)
	{
		IAchievement rtn = null;
		if (Achievements != null) {
			rtn = Achievements.Find (i => {
				return i.id == id;
			});
		}
		return rtn;
	}

}
