/*
 * Asset listing the effect prefabs EffectPool registers during Initialize.
 */
using UnityEngine;

namespace ellania.Battle {
	public class EffectPrefabList : ScriptableObject {
		public GameObject[] effects_ = new GameObject[0];
	}
}
