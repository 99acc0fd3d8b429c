/*
 * Keeps a named PoolManager SpawnPool of effects keyed by prefab name. Registering a prefab clones
 * it under a new holder carrying an EffectObject, and that holder becomes the pooled prefab.
 * SpawnEffect spawns, hooks on_end and on_stop to despawn, caches and plays. Initialize must run
 * first, since every other call uses the pool it creates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;

namespace ellania.Battle {
	public class EffectPool : MonoBehaviour {
		SpawnPool __spawn_pool;
		Transform __spawn_pool_transform;

		[SerializeField] EffectPrefabList __prefab_list;
		[SerializeField] GameObject __effect_prefabs;

		public void Initialize(string name) {
			__spawn_pool = PoolManager.Pools.Create(name);
			__spawn_pool_transform = __spawn_pool.transform;
			__spawn_pool_transform.parent = transform;
			if (__prefab_list != null) {
				AddEffectPrefabs(__prefab_list.effects_);
			}
		}

		public void AddEffectPrefab(GameObject prefab) {
			if (prefab != null) {
				// A name already in the pool is logged and skipped, so only the first prefab with
				// that name is kept.
				if (!__spawn_pool.prefabs.ContainsKey(prefab.name)) {
					var holder = new GameObject(prefab.name);
					var holder_transform = holder.transform;
					holder_transform.parent = __effect_prefabs.transform;
					holder_transform.localPosition = Vector3.zero;

					// The clone takes the prefab's name, dropping the suffix Instantiate adds, and
					// the prefab's local placement inside the holder.
					var clone = Instantiate(prefab) as GameObject;
					clone.name = prefab.name;
					var clone_transform = clone.transform;
					clone_transform.parent = holder_transform;
					var prefab_transform = prefab.transform;
					clone_transform.localPosition = prefab_transform.localPosition;
					clone_transform.localRotation = prefab_transform.localRotation;
					clone_transform.localScale = prefab_transform.localScale;

					holder.AddComponent<EffectObject>();

					var prefab_pool = new PrefabPool(holder.transform);
					__spawn_pool.CreatePrefabPool(prefab_pool);
				}
				else {
					Debug.Log("EffectPool.AddEffectPrefab() error: " + prefab.name);
				}
			}
		}

		public void AddEffectPrefabs(GameObject[] prefabs) {
			foreach (GameObject prefab in prefabs) {
				AddEffectPrefab(prefab);
			}
		}

		public EffectObject SpawnEffect(string name) {
			Transform prefab = null;
			var result = __spawn_pool.prefabs.TryGetValue(name, out prefab);
			EffectObject effect = null;
			if (result && prefab != null) {
				var new_effect = __spawn_pool.Spawn(prefab);
				effect = new_effect.GetComponent<EffectObject>();
				if (effect != null) {
					effect.gameObject.SetActive(true);
					// Handlers are added on every spawn and removed in __EffectDespawn, so an
					// instance holds one subscription per life. The hierarchy walk in caching runs
					// only on an instance's first spawn.
					effect.on_end += __EffectDespawn;
					effect.on_stop += __EffectDespawn;
					effect.CacheEffectComponents();
					effect.Play();
				}
			}
			return effect;
		}

		public void DespawnAll() {
			// A snapshot is taken first so despawning inside the loop doesn't change what is
			// iterated.
			var transforms = new Transform[__spawn_pool.Count];
			__spawn_pool.CopyTo(transforms, 0);
			for (int transform_index = 0; transform_index < transforms.Length; transform_index++) {
				var effect = transforms[transform_index].GetComponent<EffectObject>();
				__EffectDespawn(effect);
			}
		}

		void __EffectDespawn(EffectObject effect) {
			effect.gameObject.SetActive(false);
			__spawn_pool.Despawn(effect.transform);
			effect.on_end -= __EffectDespawn;
			effect.on_stop -= __EffectDespawn;
			effect.transform.parent = __spawn_pool_transform;
		}
	}
}
