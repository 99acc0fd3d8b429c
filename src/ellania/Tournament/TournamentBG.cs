/*
 * Instantiates effect_prefab_ once on Awake under effect_root_ at its local origin and activates
 * it, even if the prefab was saved inactive.
 */
using UnityEngine;

namespace ellania.Tournament
{
	public class TournamentBG : MonoBehaviour
	{
		[SerializeField]
		private GameObject effect_prefab_;

		[SerializeField]
		private Transform effect_root_;

		private void Awake()
		{
			GameObject effect = GameObject.Instantiate(effect_prefab_)as GameObject;
			effect.transform.parent = effect_root_;
			effect.transform.localPosition = Vector3.zero;
			effect.SetActive(true);
		}

	}
}
