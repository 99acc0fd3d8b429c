// Stand-in for the ad, analytics, push and video SDKs (NoahUnity, Metaps analytics, Pnote push, BchPlayer
// video): these services are not rebuilt, so calls are logged and nothing is sent. Written from the
// callers in src/, not the real libraries. The SDK singletons that derive from the game's
// SingletonBase<T> (SysNoahFacade, AtomManager, InAppPurchaseInitSequence) are in ../GameLinked/.
using System;
using UnityEngine;

namespace NoahUnity
{
public class Noah
{
	public enum Orientation { Landscape }
	public enum BannerEffect { ToTop }
	public enum RewardEffect { FromBottom }

	private static readonly Noah instance_ = new Noah();
	public static Noah Instance { get { return instance_; } }

	/// <summary>No offer is ever served here.</summary>
	public bool GetOfferFlag() { return false; }
}
}

public static class MetapsAnalyticsScript
{
	public static void TrackEvent(string category, string name)
	{
		Debug.Log("[Metaps] event " + category + " " + name);
	}

	public static void TrackPurchase(string productId, int price, string currency)
	{
		Debug.Log("[Metaps] purchase " + productId + " " + price + " " + currency);
	}
}

/// <summary>Push notification set-up; the subclass gives the keys. Nothing registers.</summary>
public class PnoteInitSequence : MonoBehaviour
{
	public virtual string APP_ID { get { return string.Empty; } }
	public virtual string SECRET_KEY { get { return string.Empty; } }
	public virtual string SENDER_ID { get { return string.Empty; } }
	public virtual string ACCOUNT_ID { get { return string.Empty; } }
}

public class VodPlayerParam
{
	public string pid;
	public string plyr_ssn;
	public string page_ssn;
	public string d;
	public string bk;
}

/// <summary>The video-on-demand player: no video plays, so launching ends at once.</summary>
public static class BchPlayer
{
	private static VodPlayerParam param_;

	public static void setupVodPlayer(VodPlayerParam param)
	{
		param_ = param;
		Debug.Log("[BchPlayer] setup pid=" + (param != null ? param.pid : null));
	}

	public static void launchVodPlayer()
	{
		if (param_ == null) throw new InvalidOperationException("setupVodPlayer has not been called");
		Debug.Log("[BchPlayer] launch pid=" + param_.pid + " (no video here)");
	}

	public static bool isPlaying() { return false; }
}
