// Stand-in for the Unity player: the Teach scene (the first tutorial), built in code with the game's real scripts.
using PathologicalGames;
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Scenes
	{
		/// <summary>
		/// The first tutorial: the house (its heroes come from the lesson) on its battle spot, the
		/// guard who chases it, the wave of twelve skeletons and the rocket soldier the lesson moves
		/// in, the enemies' pool, the crosshair, the battle window (health, stones, the three skill
		/// buttons, the potion) shown after the first talk, and the lesson with its text box,
		/// continue button and the markers at the stone, the skill button and the potion.
		/// </summary>
		static void Teach()
		{
			MainCamera();

			GameObject player = Obj("Player");
			player.transform.position = new Vector3(-6.5f, -3.8f, 0);
			GameObject house = Prefabs.TeachHouse();
			house.transform.SetParent(player.transform, false);
			GameObject guard = Obj("weibing");
			SkeletonAnimation walk = Part<SkeletonAnimation>(guard, "skeleton");
			walk.skeletonDataAsset = new SkeletonDataAsset().Add("yidong", 1f);
			walk.state.SetAnimation(0, "yidong", true);
			GameObject wave = Obj("enemys");
			wave.transform.position = new Vector3(10, -3.35f, -1);
			for (int i = 0; i < 12; i++)
			{
				Transform kulou = Prefabs.TeachKulou().transform;
				kulou.SetParent(wave.transform, false);
				kulou.localPosition = new Vector3(0.8f * i, 0, 0);
			}
			// The rocket soldier sits in a holder the lesson moves: its death takes only itself away.
			GameObject rocket = Obj("huojian");
			rocket.transform.position = new Vector3(11, 0, -1);
			Prefabs.TeachHuojianbing().transform.SetParent(rocket.transform, false);
			Obj("EnemyPool").AddComponent<SpawnPool>().poolName = "Enemy";
			Obj("ShootController").AddComponent<ShootController>();
			// No stones of its own: the lesson puts its one stone out, which frees no point here when tapped.
			Obj("SkillPointController").AddComponent<SkillPointController>().points = new Transform[0];
			GameObject blank = Obj("blank");
			blank.transform.position = new Vector3(2, 0, -9);

			GameObject ui = Obj("TeachUI");
			GameObject window = Obj("battleWindow", ui, false);
			UISlider health = Part<UISlider>(window, "healthPoint_Slider");
			health.foregroundWidget = Part<UISprite>(health.gameObject, "Foreground");
			GameObject itemButton = Obj("itemButton", window);
			GameObject item = Obj("item", itemButton);
			item.AddComponent<BoxCollider>();
			ItemCD cd = item.AddComponent<ItemCD>();
			cd.sprite = item.AddComponent<UISprite>();

			GameObject teach = Obj("FirstTeachManager", ui);
			FirstTeachManager lesson = teach.AddComponent<FirstTeachManager>();
			lesson.houseType = HouseType.Monvzhijia;
			lesson.guiCamera = Part<Camera>(ui, "UICamera");
			lesson.teachShitouren = Host.Asset(Prefabs.TeachShijuren);
			lesson.blank = blank;
			lesson.battleWindow = window;
			lesson.healthPoint_Slider = health;
			lesson.healthWarning = Obj("healthWarning", window, false);
			lesson.skillPoint_Label = Part<UILabel>(window, "skillPoint_Label");
			lesson.item1Num_Label = Part<UILabel>(itemButton, "item1Num_Label");
			lesson.topSkillBtn = SkillButton(window, "topSkillBtn");
			lesson.centerSkillBtn = SkillButton(window, "centerSkillBtn");
			lesson.bottomSkillBtn = SkillButton(window, "bottomSkillBtn");
			lesson.itemButton = itemButton.AddComponent<UIButton>();
			lesson.item = cd;
			lesson.weibing = guard.transform;
			lesson.enemys = wave.transform;
			lesson.huojian = rocket.transform;
			lesson.house = house.transform;
			lesson.cols = new[] { Obj("col0", teach, false), Obj("col1", teach, false), Obj("col2", teach, false) };
			lesson.writer = LessonText(teach, out lesson.textName, out lesson.textImage);
			lesson.textLabel = lesson.writer.GetComponent<UILabel>();
			Wire(lesson, teach, teach);
		}

		/// <summary>The formation lesson of the Battle scene: its text box and the markers at the hero list and at the house's spots.</summary>
		static void SecondTeach(GameObject ui)
		{
			GameObject teach = Obj("SecondTeachManager", ui);
			SecondTeachManager lesson = teach.AddComponent<SecondTeachManager>();
			lesson.cols = new[] { Obj("col0", teach, false), Obj("col1", teach, false) };
			lesson.writer = LessonText(teach, out lesson.textName, out lesson.textImage);
			Wire(lesson, teach, teach);
		}
	}
}
