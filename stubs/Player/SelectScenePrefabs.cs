// Stand-in for the Unity player: the prefabs of the SelectScene (the upgrade window Prefabs/UI/UpgradeUI, the item button, the mangas), built in code with the game's real scripts.
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Prefabs
	{
		/// <summary>The upgrade window (Prefabs/UI/UpgradeUI).</summary>
		static GameObject SelectScenePart(string path)
		{
			return path == "Prefabs/UI/UpgradeUI" ? UpgradeUI() : null;
		}

		/// <summary>
		/// The upgrade window: hero, house and super combo tabs (radio group 2), the arrows, the
		/// close button, one level up button with its price shared by the hero and house pages
		/// (each page sets its click when shown), and the three pages.
		/// </summary>
		static GameObject UpgradeUI()
		{
			GameObject ui = Obj("UpgradeUI");
			UpgradeManager manager = ui.AddComponent<UpgradeManager>();
			manager.toggles = Tabs(Obj("tabs", ui), 2, false, "heroTab", "houseTab", "superComboTab");
			UIButton levelUp = Part<UIButton>(ui, "levelUpButton");
			UILabel upMoney = Part<UILabel>(ui, "upMoney");

			GameObject heroPage = Obj("heroUpgrade", ui);
			HeroUpgrade hero = heroPage.AddComponent<HeroUpgrade>();
			hero.levelUpButton = levelUp;
			hero.upMoney = upMoney;
			hero.heroPriceLabel = Part<UILabel>(Part<UIButton>(heroPage, "buyHeroButton").gameObject, "heroPriceLabel");
			hero.heroRMBLabel = Part<UILabel>(Part<UIButton>(heroPage, "rmbBuyHeroButton").gameObject, "heroRMBLabel");
			hero.beforeLabels = Many<UILabel>(heroPage, "powerLabel", "speedLabel", "cdTimeLabel", "skillPowerLabel");
			hero.beforeSlider = Many<UISlider>(heroPage, "powerBar", "speedBar", "cdTimeBar", "skillPowerBar");
			GameObject heroAfter = Obj("afterObject", heroPage);
			hero.afterLabels = Many<UILabel>(heroAfter, "powerUpLabel", "speedUpLabel", "cdTimeUpLabel", "skillPowerUpLabel");
			hero.afterSlider = Many<UISlider>(heroAfter, "powerUpBar", "speedUpBar", "cdTimeUpBar", "skillPowerUpBar");
			// The attack modes of an owned hero: three radio toggles named as HeroSkillMode reads them.
			GameObject modes = Obj("modeSelectWindow", heroPage);
			HeroSkillMode mode = modes.AddComponent<HeroSkillMode>();
			mode.modeButton = Tabs(modes, 3, false, "Mode1", "Mode2", "Mode3");
			foreach (UIToggle button in mode.modeButton) Part<UISprite>(button.gameObject, "ModeSprite");
			mode.mode_1_Lock = Part<UISprite>(mode.modeButton[1].gameObject, "mode_1_Lock");
			mode.mode_2_Lock = Part<UISprite>(mode.modeButton[2].gameObject, "mode_2_Lock");
			GameObject explain = Obj("modeExplainWindow", modes);
			mode.modeName = Part<UILabel>(explain, "modeName");
			mode.modeExplain = Part<UILabel>(explain, "modeExplain");
			Wire(mode, modes, modes);
			Wire(hero, heroPage, heroPage);

			GameObject housePage = Obj("houseUpgrade", ui);
			HouseUpgrade house = housePage.AddComponent<HouseUpgrade>();
			house.levelUpButton = levelUp;
			house.upMoney = upMoney;
			house.beforeLabels = Many<UILabel>(housePage, "healthLabel", "skillForceLabel", "houseCDTimeLabel");
			house.beforeSlider = Many<UISlider>(housePage, "healthBar", "houseCDTimeBar");
			GameObject houseAfter = Obj("afterObject", housePage);
			house.afterLabels = Many<UILabel>(houseAfter, "healthUpLabel", "skillForceUpLabel", "houseCDTimeUpLabel");
			house.afterSlider = Many<UISlider>(houseAfter, "healthUpBar", "houseCDTimeUpBar");
			Wire(house, housePage, housePage);

			GameObject superPage = Obj("superComboUpgrade", ui);
			SuperComboUpgrade super = superPage.AddComponent<SuperComboUpgrade>();
			// What each super combo shows on its page: blank art.
			super.supers = new[] { Obj("ShandianUpgrade"), Obj("ShijianUpgrade"), Obj("ShitupaoUpgrade") };
			Wire(super, superPage, superPage);

			Wire(manager, ui, ui);
			return ui;
		}

		/// <summary>An item to carry: its toggle, icon and count.</summary>
		public static GameObject ItemButton()
		{
			GameObject go = Obj("ItemButton");
			ItemButton button = go.AddComponent<ItemButton>();
			button.toggle = go.AddComponent<UIToggle>();
			Wire(button, go, go);
			return go;
		}

		/// <summary>The manga of a chapter: its pages, turned by the yes button, and the no button that leaves it.</summary>
		public static GameObject Manga(int id)
		{
			GameObject go = Obj("Manga" + (id + 1));
			MangaController manga = go.AddComponent<MangaController>();
			manga.mangaID = id;
			manga.manga = new Texture2D[3];
			for (int i = 0; i < manga.manga.Length; i++) manga.manga[i] = new Texture2D { name = "Manga" + (id + 1) + "_" + (i + 1) };
			manga.mangaTexture = Part<UITexture>(go, "mangaTexture");
			manga.teachBtn = Obj("teachBtn", go, false);
			// yes is the first button below the manga: the one MangaController turns the pages with.
			Wire(manga, go, go);
			// no (退出) calls Close, as the prefab's button holds it.
			manga.no.onClick.Add(new EventDelegate(manga, "Close"));
			return go;
		}
	}
}
