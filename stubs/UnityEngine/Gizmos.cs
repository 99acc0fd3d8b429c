// Stand-in for the Unity engine (UnityEngine): Gizmos, the editor's debug drawing; nothing is drawn.
using System;

namespace UnityEngine
{
public static class Gizmos
{
	public static Color color = Color.white;
	public static void DrawLine(Vector3 from, Vector3 to) { }
}
}
