// Stand-in for the PoolManager plug-in (PathologicalGames): the registry of spawn pools by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// Holds every live SpawnPool. A pool registers itself when it wakes and leaves when it is
	/// destroyed.
	/// </summary>
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	/// <summary>
	/// The pools by name. The name is read from each pool's poolName when looked up, so a name set
	/// after the pool woke still finds it. With two live pools of one name, the newer one is found.
	/// </summary>
	public class SpawnPoolsDict
	{
		readonly List<SpawnPool> pools = new List<SpawnPool>();

		/// <summary>The pool named key; logs an error and gives null when there is none.</summary>
		public SpawnPool this[string key]
		{
			get
			{
				SpawnPool pool = Find(key);
				if (pool == null)
					Debug.LogError("PoolManager: no pool named \"" + key + "\"");
				return pool;
			}
		}

		internal void Add(SpawnPool pool)
		{
			if (!pools.Contains(pool))
				pools.Add(pool);
		}

		internal void Remove(SpawnPool pool)
		{
			pools.Remove(pool);
		}

		SpawnPool Find(string key)
		{
			Prune();
			for (int i = pools.Count - 1; i >= 0; i--)
				if (pools[i].poolName == key)
					return pools[i];
			return null;
		}

		// Drops pools whose objects were destroyed without an OnDestroy reaching us.
		void Prune()
		{
			pools.RemoveAll(p => p == null);
		}
	}
}
