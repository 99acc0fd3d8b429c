/*
 * Returns the editor-set message for a popup type by indexing message_ with the enum's integer
 * value.
 */
using UnityEngine;

namespace ellania.Tournament.Setting
{
	public class SettingPopup : MonoBehaviour
	{
		public enum Type
		{
			NotList = 0,
		}
		
		[SerializeField]			// エディター編集
		private string[] message_;
		
		public string getMessage( Type type )
		{
			return message_ [(int)type];
		}
	}
}
