// Stand-in for the Unity player: the prefabs that Resources.Load returns, built in code with the game's real scripts; the rest are blank.
using System;
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Prefabs
	{
		/// <summary>The builders of each part of the game, each giving the prefab for a path or null.</summary>
		static readonly Func<string, GameObject>[] parts = { Common, StoreAndBook, SelectScenePart, Battle, GoldStage, Actions, TeachPart };

		/// <summary>The prefab for a Resources path, or null when there is no builder (a blank placeholder is then used).</summary>
		public static GameObject Find(string path)
		{
			foreach (Func<string, GameObject> part in parts)
			{
				GameObject prefab = part(path);
				if (prefab != null) return prefab;
			}
			return null;
		}

		/// <summary>The prefabs the first scene's pools load.</summary>
		static GameObject Common(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			switch (path)
			{
				// The floating texts: hits, critical hits, warnings, achievements, the loading sign.
				case "Prefabs/Object/Floating_power":
				case "Prefabs/Object/Floating_baoji":
				case "Prefabs/Object/Floating_Message":
					GameObject text = With(name, typeof(FloatingWindow));
					text.GetComponent<FloatingWindow>().startTime = 1.5f;
					return text;
				case "Prefabs/Object/Floating_Accomplish":
					GameObject done = With(name, typeof(FloatingAccomplish));
					done.GetComponent<FloatingAccomplish>().startTime = 1.5f;
					return done;
				case "Prefabs/Object/WWWLoading":
					return Obj(name);
				// What enemies drop, and its effects.
				case "Prefabs/Object/GoldL": return Drop<GoldMove>(name, m => { m.force = 3; m.flySpeed = 8; m.goldNum = 100; });
				case "Prefabs/Object/GoldM": return Drop<GoldMove>(name, m => { m.force = 3; m.flySpeed = 8; m.goldNum = 10; });
				case "Prefabs/Object/GoldS": return Drop<GoldMove>(name, m => { m.force = 3; m.flySpeed = 8; m.goldNum = 1; });
				case "Prefabs/Object/Ring": return Drop<RingMove>(name, m => { m.force = 3; m.flySpeed = 8; m.goldNum = 1; });
				case "Prefabs/Object/HealthItem": return Drop<ItemMove>(name, m => { m.force = 3; m.flySpeed = 8; m.goldNum = 1; });
				case "Prefabs/Object/ScoreFish": return Drop<ScoreMove>(name, m => { m.force = 3; m.flySpeed = 8; m.score = 100; });
				case "Prefabs/Object/ScoreLetter": return Drop<ScoreMove>(name, m => { m.force = 3; m.flySpeed = 8; m.score = 50; });
				case "Prefabs/Effect/JinbiBaozha": return Effect(name, "Gold");
				case "Prefabs/Object/GoldBaozhaSE":
				case "Prefabs/Object/GoldbengSE":
					return With(name, typeof(GoldSoundEffect));
				default:
					return null;
			}
		}

		/// <summary>A drop flies up and falls: it has a body and a collider.</summary>
		static GameObject Drop<T>(string name, Action<T> values) where T : MonoBehaviour
		{
			GameObject go = With(name, typeof(T), typeof(Rigidbody2D), typeof(BoxCollider2D));
			values(go.GetComponent<T>());
			return go;
		}

		/// <summary>An effect that goes back to its pool after a short time.</summary>
		static GameObject Effect(string name, string pool)
		{
			GameObject go = With(name, typeof(ParticleTimeStop));
			ParticleTimeStop stop = go.GetComponent<ParticleTimeStop>();
			stop.poolName = pool;
			stop.startTime = 0.5f;
			stop.endTime = 1f;
			return go;
		}
	}
}
