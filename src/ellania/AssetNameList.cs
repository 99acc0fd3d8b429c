/*
 * ScriptableObject asset holding a serialized string array, empty by default.
 */
using UnityEngine;

namespace ellania
{
	namespace Battle
	{
		public class AssetNameList : ScriptableObject
		{
			public string[] names_ = new string[0];
		}
	}
}
