/*
 * ScriptableObject asset holding a serialized AudioClip array, empty by default.
 */
using UnityEngine;

namespace ellania
{
	namespace Battle
	{
		public class AudioClipList : ScriptableObject
		{
			public AudioClip[] clips_ = new AudioClip[0];
		}
	}
}
