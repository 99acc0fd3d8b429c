// Stand-in for the Unity engine (UnityEngine): LayerMask. The engine's own layers keep their numbers; the
// project's layers (set in the editor, not in src/) get the next free number from 8 up the first time they are
// named, or the number host/ gives them with Define.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
public struct LayerMask
{
	static readonly string[] names_ = new string[32];
	static LayerMask() { names_[0] = "Default"; names_[1] = "TransparentFX"; names_[2] = "Ignore Raycast"; names_[4] = "Water"; names_[5] = "UI"; }

	public int value;
	public static implicit operator int(LayerMask m) { return m.value; }
	public static implicit operator LayerMask(int i) { return new LayerMask { value = i }; }

	public static void Define(string layerName, int layer) { lock (names_) names_[layer] = layerName; }
	public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names_[layer] ?? "" : ""; }
	public static int NameToLayer(string layerName)
	{
		if (string.IsNullOrEmpty(layerName)) return -1;
		lock (names_) {
			int i = Array.IndexOf(names_, layerName);
			if (i >= 0) return i;
			for (i = 8; i < 32; i++) if (names_[i] == null) { names_[i] = layerName; return i; }
		}
		return -1;
	}
}
}
