// Stand-in for the Unity player: the scenes, built in code with the game's real scripts.
using System;
using PathologicalGames;
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Scenes
	{
		/// <summary>The builder of a scene by name, or null when there is none.</summary>
		public static Action Find(string name)
		{
			switch (name)
			{
				case Game.FirstScene: return First;
				case "Main": return MainMenu;
				case "Achievement": return Achievement;
				case "Book": return Book;
				case "Score": return Score;
				case "SelectScene": return SelectScene;
				case "Loading": return Loading;
				case "Battle": return Battle;
				case "Settlement": return Settlement;
				case "Teach": return Teach;
				// Each scene's builder is in its own file.
				default: return null;
			}
		}

		/// <summary>The first scene: game data, save file, sound, analytics and the pools kept for the whole run.</summary>
		static void First()
		{
			// GameInfo first: whatever reads its values runs after it.
			GameInfo info = Obj("GameInfo").AddComponent<GameInfo>();
			info.countly = Obj("countly", info.gameObject).AddComponent<CountlyManager>();
			GameObject sound = Obj("SoundManager");
			sound.AddComponent<SoundManager>();
			sound.AddComponent<QuitSaveData>();
			sound.AddComponent<CustomCount>();
			// Stamina comes back through the whole run, so its clock is kept with the sound object.
			sound.AddComponent<PhysicalValue>();
			// The WP8 billing bridge, kept with the sound object: the platform's billing listens to it once it is made.
			Billing.Listen(Obj("OpenXliveTest", sound).AddComponent<OpenXliveTest>());
			Obj("GameInits").AddComponent<GameInits>();
			GameObject pools = Obj("Pools");
			foreach (string name in new[] { "EnemyBullet", "Gold", "Buff", "SuperCombo", "House", "FloatingWindow" })
			{
				SpawnPool pool = Obj(name + "Pool", pools).AddComponent<SpawnPool>();
				pool.poolName = name;
				pool.dontDestroyOnLoad = true;
				foreach (string path in Prefabs.PoolPrefabs(name)) pool._perPrefabPoolOptions.Add(new PrefabPool(((GameObject)Resources.Load(path)).transform));
			}
		}

		/// <summary>The main menu: login choice, login window, menu, options, quit window.</summary>
		static void MainMenu()
		{
			GameObject ui = Obj("MainManager");
			MainManager main = ui.AddComponent<MainManager>();
			// userBtn sits directly under the login choice panel, which MainManager finds through it.
			Obj("loginSelectWindow", ui, true, "userBtn", "touristBtn");
			Obj("loginWindow", ui, false, "userInput", "passwordInput", "loginBtn", "registBtn", "quitBtn");
			Obj("menuWindow", ui, false, "gameStartBtn", "bookBtn", "achiBtn", "storeBtn", "scoreBtn", "optionBtn", "newAchievement");
			GameObject options = Obj("optionWindow", ui, false, "bgmControl", "bgmValue", "seValue", "saveTime_Label", "userNameLabel",
				"giftInput", "giftBtn", "upLoadBtn", "chanceBtn", "btn_about", "btn_more");
			Below(options.transform, "bgmControl").gameObject.AddComponent<UISprite>();
			Obj("changeWarning", ui, false, "change_Yes", "change_No");
			Obj("quitWindow", ui, false, "quit_Yes", "quit_No");
			Obj("aboutWindow", ui, false);
			Wire(main, ui, ui);
		}
	}
}
