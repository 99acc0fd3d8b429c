/*
 * Maps each Type value to the message at its ordinal in the serialized array, so message_ needs
 * one entry per enum value.
 */
using UnityEngine;

namespace ellania.Setting
{
	public class SettingPopup : MonoBehaviour
	{
		public enum Type {
			NotList
		}

		[SerializeField] string[] message_;

		public string getMessage( Type type )
		{
			return message_[ (int)type ];
		}
	}
}
