// Stand-in for the Unity player: the Achievement, Book and Score scenes, built in code with the game's real scripts.
using System;
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Scenes
	{
		/// <summary>The achievements: level, hero and enemy lists, the reward window, and the lesson that points at a heroine's achievement.</summary>
		static void Achievement()
		{
			GameObject ui = Obj("AchievementManager");
			AchievementManager manager = ui.AddComponent<AchievementManager>();
			manager.scoreButton = Host.Asset(AchievementRow);
			manager.toggles = Tabs(Obj("tabs", ui), 1, true, "levelToggle", "heroToggle", "enemyToggle");
			GameObject scroll = Obj("scroll", ui);
			// The row names sort each grid: to claim first, then not reached, then claimed.
			Part<UIGrid>(scroll, "levelGrid").sorted = true;
			Part<UIGrid>(scroll, "heroGrid", false).sorted = true;
			Part<UIGrid>(scroll, "enemyGrid", false).sorted = true;
			// The reward window is reward_Label's parent; each reward shows only its own widgets.
			GameObject window = Obj("rewardWindow", ui, true, "reward_Label", "windowBtn");
			foreach (string name in new[] { "heroTexture", "houseTexture", "superComboTexture", "modeSprite", "itemSprite", "goldNum" })
				Obj(name, window, false);
			Obj("itemNum", Below(window.transform, "itemSprite").gameObject);
			Wire(manager, ui, ui);

			GameObject teach = Obj("ScoreTeach", ui);
			ScoreTeachManager lesson = teach.AddComponent<ScoreTeachManager>();
			lesson.cols = new[] { Obj("col", teach, false) };
			lesson.writer = LessonText(teach, out lesson.textName, out lesson.textImage);
			Wire(lesson, ui, teach);
		}

		/// <summary>One achievement row: name, text, progress, reward preview, claim button and claimed mark.</summary>
		static GameObject AchievementRow()
		{
			GameObject row = Obj("AchievementButton");
			AchievementButton b = row.AddComponent<AchievementButton>();
			b.bg = row.AddComponent<UISprite>();
			b.scoreName = Part<UILabel>(row, "scoreName");
			b.scoreText = Part<UILabel>(row, "scoreText");
			b.slider = Part<UISlider>(row, "slider");
			b.scoreProgress = Part<UILabel>(b.slider.gameObject, "scoreProgress");
			b.lingqu = Part<UIButton>(row, "lingqu");
			b.isGetObj = Obj("isGetObj", row);
			b.msg.heroTexture = Part<UITexture>(row, "heroTexture", false);
			b.msg.houseTexture = Part<UITexture>(row, "houseTexture", false);
			b.msg.superComboTexture = Part<UITexture>(row, "superComboTexture", false);
			b.msg.modeSprite = Part<UISprite>(row, "modeSprite", false);
			b.msg.itemSprite = Part<UISprite>(row, "itemSprite", false);
			b.msg.itemNum = Part<UILabel>(b.msg.itemSprite.gameObject, "itemNum");
			b.msg.goldNum = Part<UILabel>(row, "goldNum", false);
			return row;
		}

		/// <summary>The book: hero and enemy tabs, their buttons, the page of the one picked, the hero art that speaks, and the arrows of the bar.</summary>
		static void Book()
		{
			GameObject ui = Obj("BookController");
			BookController book = ui.AddComponent<BookController>();
			book.buttonPrefab = Host.Asset(BookButton);
			// Start turns the hero tab on, which builds the first page.
			Tabs(Obj("tabs", ui), 1, false, "heroToggle", "enemyToggle");
			// Hero buttons go under the button view's first child, enemy buttons under its second.
			Obj("btnView", ui, true, "heroButtons", "enemyButtons");
			Wire(book, ui, ui);

			GameObject art = Obj("heroImage", ui);
			art.AddComponent<UIButton>();
			art.AddComponent<AudioSource>();
			ui.AddComponent<HeroBookSpeak>().heroImage = art;
			GameObject bubble = Obj("heroSpeakMessage", ui);
			bubble.AddComponent<HeroSpeakMessage>().speakMess = Part<UILabel>(bubble, "speakMess");
			foreach (ScrollButton.ButtonType type in new[] { ScrollButton.ButtonType.last, ScrollButton.ButtonType.next })
			{
				GameObject arrow = Obj(type + "Btn", ui);
				arrow.AddComponent<UIButton>();
				ScrollButton scroll = arrow.AddComponent<ScrollButton>();
				scroll.buttonType = type;
				scroll.scrollBar = book.bar;
				scroll.moveValue = 1f / (ParameterManager.RoleCount - 1);
			}
		}

		/// <summary>A book button: a head picture that is one of a radio group, with the collider a locked one turns off.</summary>
		static GameObject BookButton()
		{
			GameObject button = Obj("BookButton");
			button.AddComponent<UITexture>();
			button.AddComponent<BoxCollider>();
			button.AddComponent<UIToggle>().group = 2;
			button.AddComponent<BookButtonID>();
			return button;
		}

		/// <summary>The leaderboard: nickname input, upload question, tourist notice, stage and endless lists.</summary>
		static void Score()
		{
			GameObject ui = Obj("ScoreManager");
			ScoreManager manager = ui.AddComponent<ScoreManager>();
			manager.scoreButton = Host.Asset(ScoreRow);
			// Each button sits directly under the window ScoreManager finds through it.
			Obj("input", ui, false, "inputBtn");
			Obj("confirmWindow", ui, false, "yes_ConfirmBtn", "no_ConfirmBtn");
			Obj("touristWindow", ui, false, "touristBtn");
			manager.toggles = Tabs(Obj("tabs", ui), 1, true, "levelToggle", "endlessToggle");
			GameObject scroll = Obj("scroll", ui);
			Obj("levelGrid", scroll);
			Obj("endlessGrid", scroll, false);
			Wire(manager, ui, ui);
		}

		/// <summary>One leaderboard row: rank, name, score, the rank's sprite and the mark of the player's own row.</summary>
		static GameObject ScoreRow()
		{
			GameObject row = Obj("ScoreButton");
			ScoreButton b = row.AddComponent<ScoreButton>();
			b.rank_Sprite = row.AddComponent<UISprite>();
			b.rank_Label = Part<UILabel>(row, "rank_Label");
			b.playerName_Label = Part<UILabel>(row, "playerName_Label");
			b.playerScore_Label = Part<UILabel>(row, "playerScore_Label");
			b.myScore = Part<UISprite>(row, "myScore");
			b.myScore.enabled = false;
			return row;
		}
	}
}
