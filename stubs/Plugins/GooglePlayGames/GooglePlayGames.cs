// Stand-in for the parts of the Google Play Games plug-in that src/GooglePlayGames does not hold.
// Sign-in is a service that is not rebuilt: authentication never succeeds. Written from the callers
// in src/, not the real library.
using System;
using UnityEngine;

namespace GooglePlayGames
{
public class PlayGamesPlatform
{
	private static PlayGamesPlatform instance_;

	public static PlayGamesPlatform Instance {
		get {
			if (instance_ == null) instance_ = new PlayGamesPlatform();
			return instance_;
		}
	}

	public static PlayGamesPlatform Activate()
	{
		return Instance;
	}

	/// <summary>Reports failure: there is no sign-in service here.</summary>
	public void Authenticate(Action<bool> callback, bool silent)
	{
		Debug.Log("[PlayGames] sign-in is not available");
		if (callback != null) callback(false);
	}

	public void SignOut() { }
}
}

namespace GooglePlayGames.BasicApi
{
public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
public class Invitation { }
public class TurnBasedMatch { }
}

// Namespaces that src/GooglePlayGames names in `using` lines; nothing from them is called.
namespace GooglePlayGames.OurUtils { internal static class Placeholder { } }
namespace GooglePlayGames.Native.Cwrapper { internal static class Placeholder { } }
namespace GooglePlayGames.Native.PInvoke { internal static class Placeholder { } }
