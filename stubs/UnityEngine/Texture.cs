// Stand-in for the Unity engine (UnityEngine): Texture and Texture2D, state holders. LoadImage reads the size
// from a PNG or JPEG header (no pixels are decoded) and answers false for other data.
using System;

namespace UnityEngine
{
public class Texture : Object
{
	public virtual int width { get; set; }
	public virtual int height { get; set; }
}

public class Texture2D : Texture
{
	internal Texture2D() { }
	public Texture2D(int width, int height) { this.width = width; this.height = height; }

	public bool LoadImage(byte[] data)
	{
		int w, h;
		if (!ImageSize(data, out w, out h)) return false;
		width = w; height = h;
		return true;
	}
	static bool ImageSize(byte[] d, out int w, out int h)
	{
		w = h = 0;
		if (d == null) return false;
		if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G' && d[12] == 'I' && d[13] == 'H' && d[14] == 'D' && d[15] == 'R') {
			w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
			h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
			return w > 0 && h > 0;
		}
		if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
		int i = 2;
		while (i + 9 < d.Length) {
			if (d[i] != 0xFF) return false;
			byte m = d[i + 1];
			if (m == 0xFF) { i++; continue; }
			int len = (d[i + 2] << 8) | d[i + 3];
			if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) {
				h = (d[i + 5] << 8) | d[i + 6];
				w = (d[i + 7] << 8) | d[i + 8];
				return w > 0 && h > 0;
			}
			i += 2 + len;
		}
		return false;
	}
}
}
