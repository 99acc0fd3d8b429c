// Stand-in for the ad/reward SDK singletons (NOAH facade, ATOM reward manager) and the billing start-up
// sequence: services that are not rebuilt, so calls are logged and nothing is sent; NOAH reports itself
// unavailable. Written from the callers in src/, not the real libraries. Built with src/ (Game.csproj)
// because they derive from the game's SingletonBase<T>.
using UnityEngine;

public class SysNoahFacade : SingletonBase<SysNoahFacade>
{
	/// <summary>The SDK is not here, so callers skip its connection checks.</summary>
	public static bool IsNoahUnavailable { get { return true; } }
	public static string NoahID { get { return string.Empty; } }

	public bool Connected { get; private set; }
	public bool HasSetGUID { get; private set; }

	public virtual string Consumer_key { get { return string.Empty; } }
	public virtual string Secret_key { get { return string.Empty; } }
	public virtual string Action_id { get { return string.Empty; } }
	public virtual string GUID { get { return string.Empty; } }
	public virtual NoahUnity.Noah.Orientation orientation { get { return NoahUnity.Noah.Orientation.Landscape; } }
	public virtual NoahUnity.Noah.BannerEffect noahBannerEffect { get { return NoahUnity.Noah.BannerEffect.ToTop; } }
	public virtual NoahUnity.Noah.RewardEffect noahRewardEffect { get { return NoahUnity.Noah.RewardEffect.FromBottom; } }

	protected virtual void Start()
	{
		Debug.Log("[Noah] not connected: the SDK is not available here");
	}

	public virtual void OnApplicationPause(bool pauseStatus) { }
	public void OpenBanner() { Debug.Log("[Noah] banner (not shown)"); }
	public void CloseBanner() { }
	public void Offer() { Debug.Log("[Noah] offer (not shown)"); }
}

/// <summary>Rewards claimed through a URL scheme; the subclass claims them from the game server.</summary>
public class AtomManager : SingletonBase<AtomManager>
{
	public virtual string CustomScheme { get { return string.Empty; } }

	protected virtual void Start() { }
	protected virtual void Update() { }
	protected virtual void OnApplicationPause(bool pauseStatus) { }

	public virtual bool IsRewardProcessReady() { return false; }
	public virtual bool IsRequestBusy() { return false; }

	public virtual bool AtomReward(string urlScheme, System.Action<bool> resultCallback) { return false; }
}

/// <summary>Starts the billing plug-in once the game says it is ready.</summary>
public class InAppPurchaseInitSequence : SingletonBase<InAppPurchaseInitSequence>
{
	public bool initialized { get; private set; }

	protected virtual bool IsReadyToInitialize() { return true; }

	private void Update()
	{
		if (initialized || !IsReadyToInitialize()) return;
		initialized = true;
		Debug.Log("[IAP] billing initialised (stand-in: nothing is paid)");
	}
}
