// Stand-in for the Unity player: the SelectScene (chapters, stages, the stage window, stamina, upgrade entry) and Loading scenes, built in code with the game's real scripts.
using UnityEngine;
using static Player.Make;

namespace Player
{
	/// <summary>Small helpers of the SelectScene builders.</summary>
	static class SelectParts
	{
		/// <summary>A child of parent with a component on it.</summary>
		public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
		{
			return Obj(name, parent, active).AddComponent<T>();
		}

		/// <summary>Children of parent with a component on each, in order.</summary>
		public static T[] Many<T>(GameObject parent, params string[] names) where T : Component
		{
			T[] parts = new T[names.Length];
			for (int i = 0; i < names.Length; i++) parts[i] = Add<T>(parent, names[i]);
			return parts;
		}

		/// <summary>Toggles of one radio group (tabs), all off.</summary>
		public static UIToggle[] Radio(GameObject parent, int group, params string[] names)
		{
			UIToggle[] toggles = Many<UIToggle>(parent, names);
			foreach (UIToggle t in toggles) t.group = group;
			return toggles;
		}

		/// <summary>A button with a label on it.</summary>
		public static UIButton Button(GameObject parent, string name, string label)
		{
			UIButton b = Add<UIButton>(parent, name);
			Add<UILabel>(b.gameObject, label);
			return b;
		}
	}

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
			item.starSprite = SelectParts.Many<UISprite>(Obj("stars", window), "star1", "star2", "star3");
			// The item grid sits in its scroll view, which SelectItem finds as the grid's parent.
			SelectParts.Add<UIScrollView>(window, "itemView");
			SelectParts.Add<UIGrid>(Below(window.transform, "itemView").gameObject, "grid");
			Obj("warningWindow", window, false);
			SelectParts.Add<UILabel>(window, "consumedLabel");
			SelectParts.Add<UIButton>(window, "gameStartBtn");
			Wire(item, window, window);

			SelectLevelManager manager = ui.AddComponent<SelectLevelManager>();
			manager.selectLevel = SelectParts.Radio(Obj("chapters", ui), 1, "chapter1", "chapter2", "chapter3");
			foreach (UIToggle chapter in manager.selectLevel)
			{
				SelectParts.Add<UILabel>(chapter.gameObject, "StarNumber");
				Obj("Clear", chapter.gameObject);
				Obj("Lock", chapter.gameObject);
			}
			// One row of stage buttons, shown for the chosen chapter.
			GameObject stages = Obj("stages", ui);
			for (int i = 1; i <= 12; i++)
			{
				GameObject stage = Obj("stage" + i, stages);
				stage.AddComponent<UIButton>();
				SelectSceneButton button = stage.AddComponent<SelectSceneButton>();
				button.levelNumLabel = SelectParts.Add<UILabel>(stage, "levelNumLabel");
				button.star = SelectParts.Many<UISprite>(stage, "star1", "star2", "star3");
			}
			GameObject campaigns = Obj("campaigns", ui);
			manager.CampaignBtns = SelectParts.Many<UIButton>(campaigns, "goldStageBtn", "endlessBtn", "qidaiBtn");
			GoldStageController gold = manager.CampaignBtns[0].gameObject.AddComponent<GoldStageController>();
			gold.timeLabel = SelectParts.Add<UILabel>(manager.CampaignBtns[0].gameObject, "timeLabel");
			manager.endlessScore = SelectParts.Add<UILabel>(manager.CampaignBtns[1].gameObject, "endlessScore");
			manager.manga = new[] { Host.Asset(() => Prefabs.Manga(0)), Host.Asset(() => Prefabs.Manga(1)), Host.Asset(() => Prefabs.Manga(2)) };
			GoldListener money = ui.AddComponent<GoldListener>();
			money.gold = SelectParts.Add<UILabel>(SelectParts.Add<UIButton>(ui, "goldBtn").gameObject, "gold");
			money.ring = SelectParts.Add<UILabel>(SelectParts.Add<UIButton>(ui, "ringBtn").gameObject, "ring");
			Wire(manager, ui, ui);

			// Stamina: the count, the time to the next point, and the buy button with its confirm window (yesBtn's parent).
			GameObject stamina = Obj("physicalValue", ui);
			PhysicalValueManager physical = stamina.AddComponent<PhysicalValueManager>();
			GameObject confirm = Obj("confirmWindow", stamina, false);
			physical.yesBtn = SelectParts.Add<UIButton>(confirm, "yesBtn");
			physical.noBtn = SelectParts.Add<UIButton>(confirm, "noBtn");
			Wire(physical, stamina, stamina);

			// The menu lessons (buy a heroine, upgrade her): markers at the upgrade button, the next arrow, the buy and the level up buttons.
			GameObject teach = Obj("HeroTeachManager");
			HeroTeachManager lesson = teach.AddComponent<HeroTeachManager>();
			lesson.cols = new GameObject[4];
			for (int i = 0; i < 4; i++) lesson.cols[i] = Obj("col" + i, teach, false);
			// The speaker's name and face are part of the text box, shown and hidden with it.
			GameObject text = Obj("textLabel", teach);
			text.AddComponent<UILabel>();
			lesson.writer = text.AddComponent<TypewriterEffect>();
			lesson.textName = SelectParts.Add<UILabel>(text, "textName");
			lesson.textImage = SelectParts.Add<UITexture>(text, "textImage");
			Wire(lesson, teach, teach);
		}

		/// <summary>The loading screen: the bar and its percent label.</summary>
		static void Loading()
		{
			GameObject go = Obj("LoadingControl");
			LoadingControl control = go.AddComponent<LoadingControl>();
			control.slider = SelectParts.Add<UISlider>(go, "slider");
			control.label = SelectParts.Add<UILabel>(go, "label");
		}
	}
}
