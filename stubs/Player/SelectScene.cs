// Stand-in for the Unity player: the SelectScene (chapters, stages, the stage window, stamina, upgrade entry) and Loading scenes, built in code with the game's real scripts.
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Scenes
	{
		/// <summary>
		/// Stage select: the three chapter tabs (radio group 1) with their star sums, the twelve
		/// stage buttons of the chosen chapter, the stage window with the item list and the start
		/// button, the gold stage, endless and flag entries, the stamina bar with its buy window,
		/// gold and rings, the upgrade, manga and back buttons, and the menu lessons.
		/// </summary>
		static void SelectScene()
		{
			GameObject ui = Obj("SelectLevelManager");

			// The stage window first: its Awake has run (SelectItem.instance) before the manager closes it.
			GameObject window = Obj("selectWindow", ui);
			SelectItem item = window.AddComponent<SelectItem>();
			item.itemPrefab = Host.Asset(Prefabs.ItemButton);
			item.starSprite = Many<UISprite>(Obj("stars", window), "star1", "star2", "star3");
			// The item grid sits in its scroll view, which SelectItem finds as the grid's parent.
			Part<UIScrollView>(window, "itemView");
			Part<UIGrid>(Below(window.transform, "itemView").gameObject, "grid");
			Obj("warningWindow", window, false);
			Part<UILabel>(window, "consumedLabel");
			Part<UIButton>(window, "gameStartBtn");
			Wire(item, window, window);

			SelectLevelManager manager = ui.AddComponent<SelectLevelManager>();
			manager.selectLevel = Tabs(Obj("chapters", ui), 1, false, "chapter1", "chapter2", "chapter3");
			foreach (UIToggle chapter in manager.selectLevel)
			{
				Part<UILabel>(chapter.gameObject, "StarNumber");
				Obj("Clear", chapter.gameObject);
				Obj("Lock", chapter.gameObject);
			}
			// One row of stage buttons, shown for the chosen chapter.
			GameObject stages = Obj("stages", ui);
			for (int i = 1; i <= ParameterManager.StageCount; i++)
			{
				GameObject stage = Obj("stage" + i, stages);
				stage.AddComponent<UIButton>();
				SelectSceneButton button = stage.AddComponent<SelectSceneButton>();
				button.levelNumLabel = Part<UILabel>(stage, "levelNumLabel");
				button.star = Many<UISprite>(stage, "star1", "star2", "star3");
			}
			GameObject campaigns = Obj("campaigns", ui);
			manager.CampaignBtns = Many<UIButton>(campaigns, "goldStageBtn", "endlessBtn", "qidaiBtn");
			GoldStageController gold = manager.CampaignBtns[0].gameObject.AddComponent<GoldStageController>();
			gold.timeLabel = Part<UILabel>(manager.CampaignBtns[0].gameObject, "timeLabel");
			manager.endlessScore = Part<UILabel>(manager.CampaignBtns[1].gameObject, "endlessScore");
			manager.manga = new[] { Host.Asset(() => Prefabs.Manga(0)), Host.Asset(() => Prefabs.Manga(1)), Host.Asset(() => Prefabs.Manga(2)) };
			GoldListener money = ui.AddComponent<GoldListener>();
			money.gold = Part<UILabel>(Part<UIButton>(ui, "goldBtn").gameObject, "gold");
			money.ring = Part<UILabel>(Part<UIButton>(ui, "ringBtn").gameObject, "ring");
			Wire(manager, ui, ui);

			// Stamina: the count, the time to the next point, and the buy button with its confirm window (yesBtn's parent).
			GameObject stamina = Obj("physicalValue", ui);
			PhysicalValueManager physical = stamina.AddComponent<PhysicalValueManager>();
			GameObject confirm = Obj("confirmWindow", stamina, false);
			physical.yesBtn = Part<UIButton>(confirm, "yesBtn");
			physical.noBtn = Part<UIButton>(confirm, "noBtn");
			Wire(physical, stamina, stamina);

			// The menu lessons (buy a heroine, upgrade her): markers at the upgrade button, the next arrow, the buy and the level up buttons.
			GameObject teach = Obj("HeroTeachManager");
			HeroTeachManager lesson = teach.AddComponent<HeroTeachManager>();
			lesson.cols = new GameObject[4];
			for (int i = 0; i < lesson.cols.Length; i++) lesson.cols[i] = Obj("col" + i, teach, false);
			lesson.writer = LessonText(teach, out lesson.textName, out lesson.textImage);
			Wire(lesson, teach, teach);
		}

		/// <summary>The loading screen: the bar and its percent label.</summary>
		static void Loading()
		{
			GameObject go = Obj("LoadingControl");
			LoadingControl control = go.AddComponent<LoadingControl>();
			control.slider = Part<UISlider>(go, "slider");
			control.label = Part<UILabel>(go, "label");
		}
	}
}
