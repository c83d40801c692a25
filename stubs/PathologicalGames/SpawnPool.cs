// Stand-in for the PoolManager plug-in (PathologicalGames): a pool of reusable instances of prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// A pool on a GameObject. It registers in PoolManager.Pools under poolName when it wakes
	/// (an empty poolName becomes the object's name without "(Clone)" and "Pool", so "GejiPool"
	/// is "Geji") and leaves when destroyed. Instances are children of the pool's transform.
	/// The prefab pools listed in _perPrefabPoolOptions when the pool wakes (a copied pool) or
	/// starts (a pool set up in code after AddComponent) are created then, like the Inspector's.
	/// </summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		/// <summary>Set in the scene: the pool's object is kept across scene loads.</summary>
		public bool dontDestroyOnLoad;
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
		public Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName))
				poolName = gameObject.name.Replace("(Clone)", "").Replace("Pool", "");
			PoolManager.Pools.Add(this);
			if (dontDestroyOnLoad)
				DontDestroyOnLoad(gameObject);

			// A copy of another pool starts with the same options and none of its instances.
			List<PrefabPool> options = _perPrefabPoolOptions;
			_perPrefabPoolOptions = new List<PrefabPool>();
			prefabPools = new Dictionary<string, PrefabPool>();
			if (options != null)
			{
				foreach (PrefabPool option in options)
				{
					if (option == null)
						continue;
					PrefabPool copy = option.CopySettings();
					_perPrefabPoolOptions.Add(copy);
					CreatePrefabPool(copy);
				}
			}
		}

		void Start()
		{
			foreach (PrefabPool option in new List<PrefabPool>(_perPrefabPoolOptions))
				if (option != null && option.spawnPool != this)
					CreatePrefabPool(option);
		}

		void Update()
		{
			foreach (PrefabPool prefabPool in new List<PrefabPool>(prefabPools.Values))
				prefabPool.UpdateCulling(Time.deltaTime);
		}

		void OnDestroy()
		{
			PoolManager.Pools.Remove(this);
		}

		/// <summary>
		/// Adds a prefab's pool, keyed by the prefab's name, and preloads its instances. It is also
		/// put in _perPrefabPoolOptions if missing. A second pool for the same prefab name is ignored.
		/// </summary>
		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (prefabPool == null || prefabPool.prefab == null)
			{
				Debug.LogError("SpawnPool " + poolName + ": CreatePrefabPool needs a prefab");
				return;
			}
			string name = prefabPool.prefab.name;
			PrefabPool existing;
			if (prefabPools.TryGetValue(name, out existing))
			{
				if (existing != prefabPool)
					Debug.Log("SpawnPool " + poolName + ": already has a prefab pool for " + name);
				return;
			}
			if (prefabPool.spawnPool != null && prefabPool.spawnPool != this)
			{
				Debug.LogError("SpawnPool " + poolName + ": the prefab pool for " + name + " belongs to pool " + prefabPool.spawnPool.poolName);
				return;
			}
			prefabPool.spawnPool = this;
			prefabPools.Add(name, prefabPool);
			if (!_perPrefabPoolOptions.Contains(prefabPool))
				_perPrefabPoolOptions.Add(prefabPool);
			prefabPool.Preload();
		}

		/// <summary>An instance at the prefab's own position and rotation.</summary>
		public Transform Spawn(string prefabName)
		{
			PrefabPool prefabPool = FindPrefabPool(prefabName);
			if (prefabPool == null)
				return null;
			return prefabPool.Spawn(prefabPool.prefab.position, prefabPool.prefab.rotation);
		}

		/// <summary>
		/// Reuses a despawned instance of the prefab, else makes one, places it and activates it.
		/// Gives null (and logs) when the pool has no such prefab or its limit is reached.
		/// </summary>
		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			PrefabPool prefabPool = FindPrefabPool(prefabName);
			if (prefabPool == null)
				return null;
			return prefabPool.Spawn(pos, rot);
		}

		/// <summary>Deactivates an instance spawned by this pool and keeps it for reuse.</summary>
		public void Despawn(Transform instance)
		{
			if (instance == null)
			{
				Debug.LogError("SpawnPool " + poolName + ": Despawn of nothing");
				return;
			}
			foreach (PrefabPool prefabPool in prefabPools.Values)
			{
				if (prefabPool.Despawn(instance))
					return;
				if (prefabPool.Has(instance))
					return; // already despawned
			}
			Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool");
		}

		public void DespawnAll()
		{
			foreach (PrefabPool prefabPool in new List<PrefabPool>(prefabPools.Values))
				prefabPool.DespawnAll();
		}

		// The prefab pool for a name; one still waiting in _perPrefabPoolOptions is created first.
		PrefabPool FindPrefabPool(string prefabName)
		{
			PrefabPool prefabPool;
			if (prefabPools.TryGetValue(prefabName, out prefabPool))
				return prefabPool;
			foreach (PrefabPool option in new List<PrefabPool>(_perPrefabPoolOptions))
			{
				if (option != null && option.spawnPool == null && option.prefab != null && option.prefab.name == prefabName)
				{
					CreatePrefabPool(option);
					if (prefabPools.TryGetValue(prefabName, out prefabPool))
						return prefabPool;
				}
			}
			Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
			return null;
		}
	}
}
