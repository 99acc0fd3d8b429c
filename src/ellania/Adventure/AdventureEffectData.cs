/*
 * Asset that pairs an effect prefab with the sound effect played when it is loaded.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureEffectData : ScriptableObject
	{
		public GameObject effect_;

		public AudioClip se_;

	} // AdventureEffectData

} // ellania.Adventure
