using UnityEngine;

namespace ellania
{
	/// <summary>
	/// Copies text to the device clipboard.
	/// </summary>
	public class ClipBoard
	{
		public void ExportString(string in_text)
		{
			GUIUtility.systemCopyBuffer = in_text;
		}
	}
}
