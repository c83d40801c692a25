// Stand-in for the Unity player: the gold stage's prefabs (the gold wagon with its pool of gold enemies), built in code with the game's real scripts.
using PathologicalGames;
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Prefabs
	{
		/// <summary>The gold wagon (Prefabs/Enemy/GoldEnemy_Huoche), which EnemySpawn loads for the gold stage.</summary>
		static GameObject GoldStage(string path)
		{
			return path == "Prefabs/Enemy/GoldEnemy_Huoche" ? GoldWagon("GoldEnemy_Huoche") : null;
		}

		/// <summary>
		/// The gold wagon: it walks in, stops (its "shoujing" animation's event sends it off) and
		/// leaves. It carries the GoldEnemy pool, whose gold enemies ride with it and go when it goes.
		/// </summary>
		static GameObject GoldWagon(string name)
		{
			GameObject wagon = Obj(name);
			SkeletonDataAsset data = new SkeletonDataAsset().Add("yidong", 1f).Add("shoujing", 1f, "turn@0.5").Add("taopao", 1f);
			wagon.AddComponent<Enemy_GoldEnemy>().anim = Skeleton(wagon, "skeleton", data, "yidong");
			GameObject load = Obj("GoldEnemyPool", wagon);
			load.transform.localPosition = new Vector3(0, 1, 0);
			SpawnPool pool = load.AddComponent<SpawnPool>();
			pool.poolName = "GoldEnemy";
			for (int i = 1; i <= 3; i++)
				pool._perPrefabPoolOptions.Add(new PrefabPool(GoldEnemy("GoldEnemy_Huowu" + i).transform) { preloadAmount = 0 });
			return wagon;
		}

		/// <summary>
		/// A gold enemy: a body that falls and lands (its solid collider), its skeleton, and the
		/// hit part on a child (a trigger tagged Boss) with the script that drops its gold.
		/// </summary>
		static GameObject GoldEnemy(string name)
		{
			GameObject body = Obj(name);
			body.AddComponent<Rigidbody2D>();
			body.AddComponent<BoxCollider2D>();
			Skeleton(body, "skeleton", new SkeletonDataAsset().Add("zhenchan", 1f).Add("siwang", 1f, "death@0.9"), "zhenchan");
			GameObject part = Obj("Huowu", body);
			part.tag = "Boss";
			part.AddComponent<BoxCollider2D>().isTrigger = true;
			part.AddComponent<Enemy_GoldEnemyHuowu>();
			return body;
		}
	}
}
