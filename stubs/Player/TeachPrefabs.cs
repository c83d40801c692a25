// Stand-in for the Unity player: the first tutorial's prefabs (its house, skeletons, rocket soldier, the stone giant that wakes up, the last wave's spawner), built in code with the game's real scripts.
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Prefabs
	{
		/// <summary>The last wave's spawner (Prefabs/EnemySpawn/TeachEnemy): it spawns the table "Teach-Teach" from the Enemy pool.</summary>
		static GameObject TeachPart(string path)
		{
			if (path != "Prefabs/EnemySpawn/TeachEnemy") return null;
			GameObject go = Obj("TeachEnemy");
			go.transform.position = new Vector3(13, 0, -1);
			go.AddComponent<TeachEnemySpawn>();
			return go;
		}

		/// <summary>
		/// The witch's house as the tutorial holds it (the player's object the enemies walk into):
		/// the heroes' three spots and the eggplant, whose attack the lesson turns on and off.
		/// </summary>
		public static GameObject TeachHouse()
		{
			GameObject house = Body("house", "Player", true);
			float[] heights = { 4.2f, 2.6f, 1f };
			string[] spots = { "Pos_Top", "Pos_Center", "Pos_Bottom" };
			for (int i = 0; i < 3; i++) Obj(spots[i], house).transform.localPosition = new Vector3(0, heights[i], 0);
			SkeletonAnimation qiezi = Skeleton(house, "Qiezi", new SkeletonDataAsset().Add("yidong", 1f).Add("gongji", 1f), "yidong");
			qiezi.tag = "Qiezi";
			qiezi.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
			return house;
		}

		/// <summary>A skeleton of the first wave: it walks with its wave (no walk of its own), and the eggplant or the heroes' shots end it.</summary>
		public static GameObject TeachKulou()
		{
			GameObject go = Body("Teach_Kulou", "Enemy", true);
			GameObject spin = Obj("rotate", go);
			ObjectRotate rotate = spin.AddComponent<ObjectRotate>();
			rotate.angle = 720;
			rotate.enabled = false;
			Skeleton(spin, "skeleton", new SkeletonDataAsset().Add("yidong", 1f).Add("siwang", 1f, "death@0.9"), "yidong");
			Teach_Kulou kulou = go.AddComponent<Teach_Kulou>();
			kulou.enemyID = 40004;
			kulou.rotate = rotate;
			return go;
		}

		/// <summary>The rocket soldier the lesson moves in, which the forced skill shoots down (or which blows up on the house).</summary>
		public static GameObject TeachHuojianbing()
		{
			GameObject go = Body("Teach_Huojianbing", "Enemy", true);
			Skeleton(go, "skeleton", new SkeletonDataAsset().Add("yidong", 1f).Add("siwang", 1f, "death@0.9"), "yidong");
			go.AddComponent<Teach_Huojianbing>().enemyID = 40016;
			return go;
		}

		/// <summary>
		/// The stone that wakes up as the stone giant (the lesson's teachShitouren): it walks in,
		/// lifts its stone, throws it at the house and runs back off.
		/// </summary>
		public static GameObject TeachShijuren()
		{
			GameObject go = Obj("Teach_Shijuren");
			SkeletonDataAsset data = new SkeletonDataAsset().Add("jihuo", 1f, "end@0.9").Add("yidong", 1f).Add("jushitou", 1f).Add("rengshitou", 1f, "throw@0.5");
			Skeleton(go, "skeleton", data, "jihuo");
			GameObject stone = Obj("shitou", go, false);
			stone.transform.localPosition = new Vector3(0, 3, 0);
			stone.AddComponent<BoxCollider2D>();
			Teach_Shijuren giant = go.AddComponent<Teach_Shijuren>();
			giant.shitou = stone;
			giant.anim = go.AddComponent<Animator>();
			return go;
		}
	}
}
