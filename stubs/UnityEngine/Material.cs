// Stand-in for the Unity engine (UnityEngine): Material, a state holder for what the game sets on it.
using System;

namespace UnityEngine
{
public class Material : Object
{
	public Material() { }
	public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	public Color color { get; set; } = Color.white;
	public Texture mainTexture { get; set; }
}
}
