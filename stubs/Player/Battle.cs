// Stand-in for the Unity player: the Battle and Settlement scenes, built in code with the game's real scripts.
using System;
using PathologicalGames;
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Scenes
	{
		/// <summary>
		/// The battle: the formation window first (heroes, house, super combo, pet), then the battle
		/// window, the house spot, the enemies' spawn point and pool, the magic stone points, and the
		/// pause, revive and item windows.
		/// </summary>
		static void Battle()
		{
			MainCamera();

			// The world: the house is built on "Player" at the start; enemies come from the right.
			GameObject player = Obj("Player");
			player.transform.position = new Vector3(-6.5f, -3.8f, 0);
			player.AddComponent<InstantiateHouse>();
			GameObject ground = Obj("Ground");
			ground.tag = "Ground";
			ground.transform.position = new Vector3(0, -4.5f, 0);
			ground.AddComponent<BoxCollider2D>();
			GameObject spawn = Obj("EnemySpawn");
			spawn.transform.position = new Vector3(13, 0, -1);
			spawn.AddComponent<EnemySpawn>();
			Obj("EnemyPool").AddComponent<SpawnPool>().poolName = "Enemy";
			GameObject endless = Obj("EndlessPool");
			endless.AddComponent<SpawnPool>().poolName = "Endless";
			endless.AddComponent<EndlessPool>();
			Obj("ShootController").AddComponent<ShootController>();
			GameObject stones = Obj("SkillPointController");
			SkillPointController stone = stones.AddComponent<SkillPointController>();
			stone.points = new Transform[4];
			for (int i = 0; i < stone.points.Length; i++)
			{
				stone.points[i] = Obj("point" + (i + 1), stones).transform;
				stone.points[i].position = new Vector3(-2 + 2.5f * i, i % 2 == 0 ? 1 : -1, 0);
			}

			GameObject ui = Obj("BattleUI");
			GameObject manager = Obj("GameManager", ui);
			manager.AddComponent<GameTimer>();
			GameManager game = manager.AddComponent<GameManager>();
			game.guiCamera = Part<Camera>(ui, "UICamera");
			game.player = player.transform;

			GameObject window = BattleWindow(ui);
			game.goldIcon = Obj("goldIcon", window).transform;
			game.goldPos = Obj("goldPos", window).transform;
			game.scoreIcon = Obj("scoreIcon", window).transform;
			game.scorePos = Obj("scorePos", window).transform;
			ReformWindow(ui);
			SecondTeach(ui);
			PauseWindow(ui);

			GameObject revive = Obj("BattleRevive", ui);
			Obj("window", revive).AddComponent<TweenScale>().enabled = false;
			Wire(revive.AddComponent<BattleRevive>(), revive, Below(revive.transform, "window").gameObject);
			GameObject buy = Obj("BattleBuyItem", ui);
			Obj("window", buy).AddComponent<TweenScale>().enabled = false;
			Wire(buy.AddComponent<BattleBuyItem>(), buy, Below(buy.transform, "window").gameObject);
		}

		/// <summary>The battle window, hidden until the start: score, gold, combo, stage, progress, health, the skill and item buttons.</summary>
		static GameObject BattleWindow(GameObject ui)
		{
			GameObject window = Obj("battleWindow", ui, false);
			BattleControll battle = ui.AddComponent<BattleControll>();
			Part<Animator>(window, "comb_Label").gameObject.AddComponent<UILabel>();
			Part<UILabel>(window, "wave_Label", false);
			foreach (string bar in new[] { "progress_Slider", "healthPoint_Slider", "guardStoneHealth_Slider" })
				Part<UISprite>(Part<UISlider>(window, bar).gameObject, "Foreground");
			Obj("Thumb", Below(window.transform, "progress_Slider").gameObject);
			Obj("healthWarning", window, false);

			// The skill buttons: three heroes, the house, the super combo; each with its cooldown sprite and cost.
			GameObject grid = Obj("skillGrid", window);
			grid.AddComponent<UIGrid>().enabled = false;
			ButtonController buttons = new ButtonController(SkillButton(grid, "topBtn"), SkillButton(grid, "centerBtn"), SkillButton(grid, "bottomBtn"), SkillButton(window, "superBtn"));
			buttons.houseSkill = SkillButton(window, "houseSkill");
			buttons.grid = grid.GetComponent<UIGrid>();
			battle.btnControll = buttons;
			Wire(battle, ui, window);

			ItemManager items = ui.AddComponent<ItemManager>();
			foreach (string item in new[] { "item1", "item2" })
			{
				GameObject button = Obj(item, window);
				button.AddComponent<UIButton>();
				GameObject cd = Obj("itemSpriteCD" + item.Substring(4), button);
				cd.AddComponent<BoxCollider>();
				cd.AddComponent<ItemCD>().sprite = cd.AddComponent<UISprite>();
			}
			Wire(items, ui, window);

			GameObject auto = Obj("autoShootBtn", window);
			EventDelegate.Add(auto.AddComponent<UIButton>().onClick, auto.AddComponent<AutoShoot>().Auto);
			return window;
		}

		static UIButton SkillButton(GameObject parent, string name)
		{
			GameObject button = Obj(name, parent);
			button.AddComponent<UISprite>();
			GameObject cd = Obj("CD", button);
			cd.AddComponent<BoxCollider>();
			cd.AddComponent<SkillCD>().sprite = cd.AddComponent<UISprite>();
			Part<UILabel>(button, "cost");
			return button.AddComponent<UIButton>();
		}

		/// <summary>The formation window: hero pages, houses, super combos, pets, the spots on the house, start and back.</summary>
		static void ReformWindow(GameObject ui)
		{
			GameObject root = Obj("Reform", ui);
			GameObject window = Obj("reformWindow", root);
			ReformManager reform = root.AddComponent<ReformManager>();
			reform.toggles = Tabs(Obj("tabs", window), 2, true, "heroToggle", "houseToggle", "superComboToggle", "petToggle");
			foreach (string grid in new[] { "heroView", "heroView2", "houseView", "superComboView", "petView" })
				Part<UIGrid>(window, grid);
			Obj("heroSelectBtn", window, true, "heroLast", "heroNext");
			reform.heroButton = Host.Asset(HeroButton);
			Wire(reform, root, window);

			// The house and its three spots, seen through the window; the effects mark free spots.
			GameObject spots = Obj("ReformController", window, true, "Pos_Top", "Pos_Center", "Pos_Bottom", "Effect_Top", "Effect_Center", "Effect_Bottom");
			spots.transform.position = new Vector3(-6.5f, -3.8f, 0);
			float[] heights = { 4.2f, 2.6f, 1f };
			for (int i = 0; i < 3; i++)
			{
				spots.transform.GetChild(i).localPosition = new Vector3(0, heights[i], 0);
				spots.transform.GetChild(i + 3).localPosition = new Vector3(0, heights[i], -1);
			}
			spots.AddComponent<ReformController>();

			SelectHouse house = window.AddComponent<SelectHouse>();
			house.houseView = reform.houseView;
			house.houseButton = Host.Asset(() => ChoiceButton<HouseSelectButton>("HouseButton", "houseImage", "sprite_HouseName", "houseCollider", 3));
			SelectSuperCombo combo = window.AddComponent<SelectSuperCombo>();
			combo.superComboView = reform.superComboView;
			combo.superComboButton = Host.Asset(() => ChoiceButton<SuperComboSelectButton>("SuperComboButton", "superComboImage", "sprite_SuperComboNmae", "superComboCollider", 4));
			SelectPet pet = window.AddComponent<SelectPet>();
			pet.petView = reform.petView;
			pet.petButton = Host.Asset(() => ChoiceButton<PetSelectButton>("PetButton", "petImage", "sprite_PetName", "petCollider", 5));
		}

		/// <summary>A hero of the list: its picture and the buttons that put it on the top, center or bottom spot.</summary>
		static GameObject HeroButton()
		{
			GameObject button = Obj("HeroButton");
			HeroSelectButton hero = button.AddComponent<HeroSelectButton>();
			hero.heroImage = Part<UITexture>(button, "heroImage");
			hero.topButton = Part<UIButton>(button, "top");
			hero.centerButton = Part<UIButton>(button, "center");
			hero.bottomButton = Part<UIButton>(button, "bottom");
			return button;
		}

		/// <summary>A house, super combo or pet of its list: a toggle of one radio group with a picture, a name and a collider.</summary>
		static GameObject ChoiceButton<T>(string name, string image, string label, string collider, int group) where T : MonoBehaviour
		{
			GameObject button = Obj(name);
			button.AddComponent<UIToggle>().group = group;
			button.AddComponent<BoxCollider>();
			T script = button.AddComponent<T>();
			Part<UITexture>(button, image);
			Part<UISprite>(button, label);
			typeof(T).GetField("toggle").SetValue(script, button.GetComponent<UIToggle>());
			typeof(T).GetField(collider).SetValue(script, button.GetComponent<BoxCollider>());
			Wire(script, button, button);
			return button;
		}

		/// <summary>The pause window (Escape or the pause button) with the volume sliders.</summary>
		static void PauseWindow(GameObject ui)
		{
			GameObject root = Obj("Pause", ui);
			Part<UIButton>(root, "pauseButton");
			GameObject window = Obj("pauseWindow", root);
			window.AddComponent<TweenAlpha>().enabled = false;
			Wire(root.AddComponent<PauseManager>(), root, window);
		}

		/// <summary>The result: victory or defeat, stage, score, best score, combo, wave, gold, stars, and the way back or again.</summary>
		static void Settlement()
		{
			GameObject ui = Obj("SettlementManager");
			Wire(ui.AddComponent<SettlementManager>(), ui, ui);
		}
	}
}
