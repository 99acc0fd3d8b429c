// Stand-in for the Unity engine (UnityEngine): WWWForm, form fields encoded as
// application/x-www-form-urlencoded (name=value pairs joined by '&', UTF-8, '+' for a space, %XX for
// other reserved bytes), or as multipart/form-data once binary data is added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
/// <summary>
/// Keeps each field in four parallel lists sharing one index; data encodes them anew on every read,
/// and the boundary in headers is fixed for the form, so headers and data agree.
/// </summary>
public sealed class WWWForm
{
	readonly List<string> names_ = new List<string>();
	readonly List<byte[]> values_ = new List<byte[]>();
	readonly List<string> files_ = new List<string>();
	readonly List<string> types_ = new List<string>();
	readonly string boundary_ = "----UnityFormBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
	bool multipart_;

	public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
	public void AddField(string fieldName, string value, Encoding e) { Add(fieldName, e.GetBytes(value ?? ""), null, "text/plain; charset=\"" + e.WebName + "\""); }
	public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
	public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
	public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
	{
		multipart_ = true;
		Add(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
	}
	void Add(string n, byte[] v, string file, string type) { names_.Add(n); values_.Add(v); files_.Add(file); types_.Add(type); }

	public Dictionary<string, string> headers {
		get {
			var h = new Dictionary<string, string>();
			h["Content-Type"] = multipart_ ? "multipart/form-data; boundary=\"" + boundary_ + "\"" : "application/x-www-form-urlencoded";
			return h;
		}
	}

	public byte[] data {
		get {
			var m = new MemoryStream();
			if (!multipart_) {
				for (int i = 0; i < names_.Count; i++) {
					if (i > 0) m.WriteByte((byte)'&');
					Write(m, Escape(names_[i], Encoding.UTF8) + "=");
					byte[] v = Encode(values_[i]);
					m.Write(v, 0, v.Length);
				}
				return m.ToArray();
			}
			for (int i = 0; i < names_.Count; i++) {
				Write(m, "--" + boundary_ + "\r\nContent-Type: " + types_[i] + "\r\nContent-disposition: form-data; name=\"" + names_[i] + "\"");
				if (files_[i] != null) Write(m, "; filename=\"" + files_[i] + "\"");
				Write(m, "\r\n\r\n");
				m.Write(values_[i], 0, values_[i].Length);
				Write(m, "\r\n");
			}
			Write(m, "--" + boundary_ + "--\r\n");
			return m.ToArray();
		}
	}
	static void Write(MemoryStream m, string s) { byte[] b = Encoding.ASCII.GetBytes(s); m.Write(b, 0, b.Length); }

	internal static string Escape(string s, Encoding e) { return Encoding.ASCII.GetString(Encode(e.GetBytes(s ?? ""))); }
	static byte[] Encode(byte[] b)
	{
		var m = new MemoryStream();
		foreach (byte c in b) {
			if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || c >= '0' && c <= '9' || c == '-' || c == '_' || c == '.' || c == '*') m.WriteByte(c);
			else if (c == ' ') m.WriteByte((byte)'+');
			else { m.WriteByte((byte)'%'); m.WriteByte((byte)"0123456789ABCDEF"[c >> 4]); m.WriteByte((byte)"0123456789ABCDEF"[c & 15]); }
		}
		return m.ToArray();
	}
}
}
