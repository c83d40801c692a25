// Stand-in for the PoolManager plug-in (PathologicalGames): the settings and instances of one prefab in a pool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// One prefab's part of a SpawnPool: its options (preload, limits, culling) and the instances
	/// made from it, spawned (active) or despawned (inactive, waiting for reuse).
	/// </summary>
	public class PrefabPool
	{
		public Transform prefab;

		// Instances made when the prefab pool is created, then despawned.
		public int preloadAmount = 1;

		// At most limitAmount instances; a spawn past that gives null, or with limitFIFO reuses
		// the oldest spawned instance.
		public bool limitInstances = false;
		public int limitAmount = 100;
		public bool limitFIFO = false;

		// Despawned instances above cullAbove are destroyed, at most cullMaxPerPass every
		// cullDelay seconds.
		public bool cullDespawned = false;
		public int cullAbove = 50;
		public int cullDelay = 60;
		public int cullMaxPerPass = 5;

		// The pool this was created in; null until SpawnPool.CreatePrefabPool.
		public SpawnPool spawnPool;

		readonly List<Transform> spawned = new List<Transform>();
		readonly List<Transform> despawned = new List<Transform>();
		int nameNumber;
		bool culling;
		float cullTimer;

		public PrefabPool() { }

		public PrefabPool(Transform prefab)
		{
			this.prefab = prefab;
		}

		string prefabName
		{
			get { return prefab == null ? "" : prefab.name; }
		}

		int totalCount
		{
			get { Prune(); return spawned.Count + despawned.Count; }
		}

		// The same options with no instances, for a pool copied from another.
		internal PrefabPool CopySettings()
		{
			PrefabPool copy = new PrefabPool(prefab);
			copy.preloadAmount = preloadAmount;
			copy.limitInstances = limitInstances;
			copy.limitAmount = limitAmount;
			copy.limitFIFO = limitFIFO;
			copy.cullDespawned = cullDespawned;
			copy.cullAbove = cullAbove;
			copy.cullDelay = cullDelay;
			copy.cullMaxPerPass = cullMaxPerPass;
			return copy;
		}

		internal bool Has(Transform instance)
		{
			return spawned.Contains(instance) || despawned.Contains(instance);
		}

		internal void Preload()
		{
			int amount = preloadAmount;
			if (limitInstances && amount > limitAmount)
				amount = limitAmount;
			for (int i = totalCount; i < amount; i++)
			{
				Transform inst = NewInstance(prefab.position, prefab.rotation);
				inst.gameObject.SetActive(false);
				despawned.Add(inst);
			}
		}

		internal Transform Spawn(Vector3 pos, Quaternion rot)
		{
			Prune();
			Transform inst;
			if (despawned.Count > 0)
			{
				inst = despawned[0];
				despawned.RemoveAt(0);
			}
			else if (limitInstances && spawned.Count >= limitAmount)
			{
				if (!limitFIFO || spawned.Count == 0)
				{
					Debug.Log("PoolManager: " + spawnPool.poolName + " has reached its limit of " + limitAmount + " " + prefabName);
					return null;
				}
				// The oldest instance is despawned and spawned again as the new one.
				inst = spawned[0];
				spawned.RemoveAt(0);
				inst.gameObject.SetActive(false);
			}
			else
			{
				// A new instance is made in place, and its OnEnable has run there.
				inst = NewInstance(pos, rot);
				spawned.Add(inst);
				inst.gameObject.SetActive(true);
				return inst;
			}
			spawned.Add(inst);
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
			return inst;
		}

		// True when the instance was spawned here; it is then deactivated and kept for reuse.
		internal bool Despawn(Transform instance)
		{
			if (!spawned.Remove(instance))
				return false;
			despawned.Add(instance);
			instance.gameObject.SetActive(false);
			return true;
		}

		internal void DespawnAll()
		{
			Prune();
			foreach (Transform inst in new List<Transform>(spawned))
				Despawn(inst);
		}

		// Called every frame by the pool: one culling pass every cullDelay seconds while there are
		// more than cullAbove despawned instances.
		internal void UpdateCulling(float deltaTime)
		{
			if (!cullDespawned)
			{
				culling = false;
				return;
			}
			Prune();
			if (despawned.Count <= cullAbove)
			{
				culling = false;
				return;
			}
			if (!culling)
			{
				culling = true;
				cullTimer = cullDelay;
			}
			cullTimer -= deltaTime;
			if (cullTimer > 0)
				return;
			for (int n = 0; n < cullMaxPerPass && despawned.Count > cullAbove; n++)
			{
				Transform inst = despawned[0];
				despawned.RemoveAt(0);
				Object.Destroy(inst.gameObject);
			}
			cullTimer = cullDelay;
		}

		// The instance is named after the prefab and a number, e.g. "GoldL001".
		Transform NewInstance(Vector3 pos, Quaternion rot)
		{
			GameObject go = (GameObject)Object.Instantiate(prefab.gameObject, pos, rot);
			nameNumber++;
			go.name = prefab.name + nameNumber.ToString("000");
			Transform inst = go.transform;
			inst.parent = spawnPool.transform;
			return inst;
		}

		// Forgets instances that were destroyed by other code.
		void Prune()
		{
			spawned.RemoveAll(t => t == null);
			despawned.RemoveAll(t => t == null);
		}
	}
}
