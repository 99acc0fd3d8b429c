/*
 * Supplies per-platform settings to the SysNoahFacade base. The consumer key, secret key and
 * action ID are chosen from the stored runtime platform. GUID comes from ServerComm's account ID,
 * while orientation and the banner and reward effects are fixed. Start records
 * Application.platform before calling the base Start.
 */
using UnityEngine;

/// <summary>
/// NOAH SDK の簡易Facadeクラス.
/// NOAH関連の設定はこのクラスで行う.
/// </summary>
public class NoahFacadeSampleApp : SysNoahFacade {

	public override string Consumer_key {
		get {
			// iPhone and Android each map to their own constant, and any other platform value
			// returns an empty string; the same switch rule applies to Secret_key and Action_id.
			switch (m_platform) {
			case RuntimePlatform.IPhonePlayer:
				return NOAH_IOS_CONSUMER_KEY;
			case RuntimePlatform.Android:
				return NOAH_ANDROID_CONSUMER_KEY;
			}
			return string.Empty;
		}
	}

	public override string Secret_key {
		get {
			switch (m_platform) {
			case RuntimePlatform.IPhonePlayer:
				return NOAH_IOS_SECRET_KEY;
			case RuntimePlatform.Android:
				return NOAH_ANDROID_SECRET_KEY;
			}
			return string.Empty;
		}
	}

	public override string Action_id {
		get {
			switch (m_platform) {
			case RuntimePlatform.IPhonePlayer:
				return NOAH_IOS_ACTION_ID;
			case RuntimePlatform.Android:
				return NOAH_ANDROID_ACTION_ID;
			}
			return string.Empty;
		}
	}

	public override string GUID
	{
		get
		{
			return ServerComm.GetAccountID();
		}
	}

	public override NoahUnity.Noah.Orientation orientation
	{
		get { return NoahUnity.Noah.Orientation.Landscape; }
	}

	public override NoahUnity.Noah.BannerEffect noahBannerEffect
	{
		get { return NoahUnity.Noah.BannerEffect.ToTop; }
	}

	public override NoahUnity.Noah.RewardEffect noahRewardEffect
	{
		get { return NoahUnity.Noah.RewardEffect.FromBottom; }
	}

	private readonly string NOAH_IOS_CONSUMER_KEY = "YOUR_NOAH_IOS_CONSUMER_KEY";
	private readonly string NOAH_IOS_SECRET_KEY = "YOUR_NOAH_IOS_SECRET_KEY";
	private readonly string NOAH_IOS_ACTION_ID = "YOUR_NOAH_IOS_ACTION_ID";
	private readonly string NOAH_ANDROID_CONSUMER_KEY = "YOUR_NOAH_ANDROID_CONSUMER_KEY";
	private readonly string NOAH_ANDROID_SECRET_KEY = "YOUR_NOAH_ANDROID_SECRET_KEY";
	private readonly string NOAH_ANDROID_ACTION_ID = "YOUR_NOAH_ANDROID_ACTION_ID";

	private RuntimePlatform m_platform;

	protected override void Start()
	{
		m_platform = Application.platform;
		// m_platform is set before base.Start, so any key property read during base.Start sees the
		// running platform.
		base.Start();
	}
}
