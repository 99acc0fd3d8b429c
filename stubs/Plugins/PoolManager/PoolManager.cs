// Stand-in for Pool Manager (PathologicalGames): pools by name; Spawn instantiates a prefab or reuses a
// despawned instance, Despawn deactivates and keeps it. Written from the callers in src/, not the real library.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	private readonly Dictionary<string, SpawnPool> pools_ = new Dictionary<string, SpawnPool>();

	/// <summary>A new pool on a new GameObject of that name. A pool created under a name in use takes
	/// the name over (the older pool keeps working for those who hold it).</summary>
	public SpawnPool Create(string poolName)
	{
		return Create(poolName, new GameObject(poolName + "Pool"));
	}

	public SpawnPool Create(string poolName, GameObject owner)
	{
		if (pools_.ContainsKey(poolName)) Debug.LogWarning("PoolManager: a pool named " + poolName + " exists already; the new one takes the name");
		var pool = owner.AddComponent<SpawnPool>();
		pool.poolName = poolName;
		pools_[poolName] = pool;
		return pool;
	}

	internal void Remove(SpawnPool pool)
	{
		SpawnPool held;
		if (pool.poolName != null && pools_.TryGetValue(pool.poolName, out held) && held == pool) pools_.Remove(pool.poolName);
	}
}

public class PrefabPool
{
	public Transform prefab;
	public int preloadAmount = 1;
	public bool limitInstances;
	public int limitAmount = 100;
	internal readonly List<Transform> spawned = new List<Transform>();
	internal readonly List<Transform> despawned = new List<Transform>();

	public PrefabPool(Transform prefab) { this.prefab = prefab; }
}

public class SpawnPool : MonoBehaviour
{
	public string poolName;
	private readonly List<PrefabPool> prefab_pools_ = new List<PrefabPool>();
	private readonly List<Transform> spawned_ = new List<Transform>();

	/// <summary>The prefabs of this pool by name.</summary>
	public Dictionary<string, Transform> prefabs { get; } = new Dictionary<string, Transform>();

	/// <summary>Instances now spawned.</summary>
	public int Count { get { return spawned_.Count; } }
	public void CopyTo(Transform[] array, int index) { spawned_.CopyTo(array, index); }

	public void CreatePrefabPool(PrefabPool prefabPool)
	{
		if (prefab_pools_.Exists(p => p.prefab == prefabPool.prefab)) return;
		prefab_pools_.Add(prefabPool);
		prefabs[prefabPool.prefab.name] = prefabPool.prefab;
		for (int i = 0; i < prefabPool.preloadAmount; i++) {
			if (prefabPool.limitInstances && i >= prefabPool.limitAmount) break;
			var inst = Instantiate(prefabPool);
			inst.gameObject.SetActive(false);
			prefabPool.despawned.Add(inst);
		}
	}

	/// <summary>Spawns the prefab of that name; null when the pool has none.</summary>
	public Transform Spawn(string prefabName)
	{
		Transform prefab;
		if (!prefabs.TryGetValue(prefabName, out prefab)) {
			Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
			return null;
		}
		return Spawn(prefab);
	}

	public Transform Spawn(Transform prefab)
	{
		return Spawn(prefab, prefab.position, prefab.rotation, transform);
	}

	/// <summary>A despawned instance when there is one, else a new one; null when limitInstances is
	/// set and limitAmount instances exist.</summary>
	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
	{
		var pp = prefab_pools_.Find(p => p.prefab == prefab);
		if (pp == null) {
			pp = new PrefabPool(prefab) { preloadAmount = 0 };
			CreatePrefabPool(pp);
		}
		Transform inst;
		if (pp.despawned.Count > 0) {
			inst = pp.despawned[0];
			pp.despawned.RemoveAt(0);
		} else {
			if (pp.limitInstances && pp.spawned.Count >= pp.limitAmount) return null;
			inst = Instantiate(pp);
		}
		inst.parent = parent != null ? parent : transform;
		inst.position = pos;
		inst.rotation = rot;
		pp.spawned.Add(inst);
		spawned_.Add(inst);
		inst.gameObject.SetActive(true);
		return inst;
	}

	public bool IsSpawned(Transform instance) { return spawned_.Contains(instance); }

	/// <summary>Deactivates the instance and keeps it under the pool for reuse.</summary>
	public void Despawn(Transform instance)
	{
		var pp = prefab_pools_.Find(p => p.spawned.Contains(instance));
		if (pp == null) {
			Debug.LogWarning("SpawnPool " + poolName + ": " + (instance != null ? instance.name : "null") + " was not spawned here");
			return;
		}
		pp.spawned.Remove(instance);
		spawned_.Remove(instance);
		pp.despawned.Add(instance);
		instance.gameObject.SetActive(false);
		instance.parent = transform;
	}

	public void Despawn(Transform instance, float seconds)
	{
		StartCoroutine(DespawnLater(instance, seconds));
	}

	public void DespawnAll()
	{
		foreach (var t in spawned_.ToArray()) Despawn(t);
	}

	private IEnumerator DespawnLater(Transform instance, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (IsSpawned(instance)) Despawn(instance);
	}

	private Transform Instantiate(PrefabPool pp)
	{
		var go = (GameObject)Object.Instantiate(pp.prefab.gameObject);
		int n = pp.spawned.Count + pp.despawned.Count + 1;
		go.name = pp.prefab.name + n.ToString("000");
		go.transform.parent = transform;
		return go.transform;
	}

	private void OnDestroy()
	{
		PoolManager.Pools.Remove(this);
	}
}
}
