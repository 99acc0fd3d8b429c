// Stand-in for CRI audio and movie (CRI ADX2 / Sofdec2 Unity plug-in): plain state holders for play,
// stop and status; no sound or video. Written from the callers in src/, not the real library.
using System.Collections.Generic;
using UnityEngine;

public class CriAtom : MonoBehaviour
{
	private static readonly Dictionary<string, float> category_volumes_ = new Dictionary<string, float>();

	public static void SetCategoryVolume(string name, float volume) { category_volumes_[name] = volume; }

	/// <summary>A category never set plays at full volume.</summary>
	public static float GetCategoryVolume(string name)
	{
		float v;
		return category_volumes_.TryGetValue(name, out v) ? v : 1.0f;
	}
}

public class CriAtomSource : MonoBehaviour
{
	public enum Status { Stop, Playing }

	public string cueName;
	public Status status { get; private set; }

	public void Play() { status = Status.Playing; }
	public void Stop() { status = Status.Stop; }
}

public class CriAtomExAcb { }

public class CriManaPlayer
{
	public enum Status { Stop, Playing, PlayEnd }

	public Status status { get; internal set; }
	public float volume { get; set; } = 1.0f;
	public string moviePath { get; internal set; }
	public bool paused { get; private set; }

	/// <summary>A paused movie does not run on to its end.</summary>
	public void Pause(bool sw) { paused = sw; }
}

/// <summary>A movie screen: Init keeps the file, Play and Stop set the player's status. Nothing is
/// decoded, so a played movie is at its end on the next frame.</summary>
public class CriMovie : MonoBehaviour
{
	public CriManaPlayer mana_player { get; private set; }
	public bool full_screen { get; private set; }
	/// <summary>True once Stop has stopped the player (or there is none).</summary>
	public bool is_stop { get { return mana_player == null || mana_player.status == CriManaPlayer.Status.Stop; } }

	public void Init(string path, object material)
	{
		mana_player = new CriManaPlayer { moviePath = path };
	}

	public void FullScreen() { full_screen = true; }
	public void ReBuild() { }

	public void Play()
	{
		if (mana_player != null) mana_player.status = CriManaPlayer.Status.Playing;
	}

	public void Pause(bool sw)
	{
		if (mana_player != null) mana_player.Pause(sw);
	}

	public void Stop()
	{
		if (mana_player != null) mana_player.status = CriManaPlayer.Status.Stop;
	}

	private void Update()
	{
		if (mana_player != null && mana_player.status == CriManaPlayer.Status.Playing && !mana_player.paused) mana_player.status = CriManaPlayer.Status.PlayEnd;
	}
}
