/// <summary>
/// 英雄改造.
/// </summary>
using UnityEngine;

/// <summary>
/// Runs the pre-battle reform screen. It fills two hero grids with icons, switches which of five
/// panels is visible, and on start charges stamina and then hands off to the house, spawner and
/// battle objects.
/// </summary>
public class ReformManager : MonoBehaviour 
{

		                   //解锁或锁住的英雄界面1(小图标),英雄界面2(小图标),利德子门战斗界面(超级连击),宠物选择界面
		public GameObject heroButton, reformWindow, heroSelectBtn;   
		public UIButton gameStartButton, backButton;
		public UIGrid heroView, heroView2, houseView, superComboView, petView;
		/// <summary>
		/// The order matters: indexes 0 to 3 open the hero, house, super combo and pet panels, so
		/// at least four toggles are required.
		/// </summary>
		public UIToggle[] toggles;
		public UIButton heroLast, heroNext;
		public UIScrollBar bar;
		private UIScrollView scroll;
        private GameObject _HeroButton;
        private int value;

		void Start()
		{
			InsHeroButton();
			EventDelegate.Add(gameStartButton.onClick, GameStart);
			// The SceneManager singleton must already exist when Start runs, because the back
			// handler is read from it here.
			EventDelegate.Add(backButton.onClick, SceneManager.GetInistance().ToSelectScene);
			EventDelegate.Add(toggles[0].onChange, SelectHero1View);
			EventDelegate.Add(toggles[1].onChange, SelectHouseView);
			EventDelegate.Add(toggles[2].onChange, SelectSuperComboView);
			EventDelegate.Add (toggles [3].onChange, SelectPetView);
			EventDelegate.Add(heroLast.onClick, SelectHero1View);
			EventDelegate.Add(heroNext.onClick, SelectHero2View);
			// The screen always opens on the first hero page.
			SelectHero1View();
		}

		/// <summary>实例化英雄选择界面的英雄图标,到共9个
		/// 
		/// </summary>
		void InsHeroButton ()
		{
			// Heroes 0 to 7 go to heroView and 8 onward to heroView2. For example, RoleCount 9
			// gives eight icons on the first page and one on the second. roleUnlocked needs at
			// least RoleCount entries.
			for(int i = 0; i < ParameterManager.RoleCount; i++)
			{
				if(i < 8)
					NewHeroButton(i, ParameterManager.roleUnlocked[i], heroView);
				else
					NewHeroButton(i, ParameterManager.roleUnlocked[i], heroView2);
			}
		    // Only heroView is repositioned here.
		    heroView.Reposition ();
		}

        /// <summary>
        /// 设置英雄图标
        /// </summary>
        /// <param name="heroID"></param>
        /// <param name="unlock"></param>
        void NewHeroButton (int heroID, int unlock , UIGrid grid)
		{
			// _HeroButton is scratch state and only holds the most recently created icon.
			_HeroButton = GameObject.Instantiate(heroButton) as GameObject;
			grid.AddChild(_HeroButton.transform);
			_HeroButton.transform.localScale = Vector3.one;
			// The heroButton prefab must carry a HeroSelectButton, or GetComponent returns null
			// and SetValue throws.
			_HeroButton.GetComponent<HeroSelectButton>().SetValue(heroID, unlock);
		}

		/// <summary>被点击开始游戏按钮启用,场景激活敌人,开始游戏
		/// 1-6\2-6体力消耗
		/// </summary>
		public void GameStart()
		{
            //引导状态下
            if (HelperManager.state == HelperManager.HelpState.SecondBattle)
            {
                // During the guided SecondBattle step, starting is refused before any stamina
                // check.
                FloatingWindowManager.GetInistance().SpawnWarnning("请先上阵英雄再开始游戏");
                return;
            }

            if(ParameterManager.infinitePhysical == 0)
            {
                // Cost by stage id: -1 (endless, set by SelectLevelManager) costs 10, -2 (gold
                // stage) costs 0, stages 5 and 11 cost 6, and every other stage costs 3.
                if (ParameterManager.nowStageId == -1)
                    value = 10;
                else if (ParameterManager.nowStageId == -2)
                    value = 0;
                else if (ParameterManager.nowStageId == 5||ParameterManager.nowStageId == 11)
                    value = 6;
                else value = 3;
 
              // Example: with 5 stamina on stage 11, 5 - 6 = -1, so a warning shows and nothing is
              // deducted. With 6 stamina it proceeds and leaves 0.
              if (ParameterManager.physicalValue - value < 0)
                {
                    FloatingWindowManager.GetInistance().SpawnWarnning("体力不足");
                    return;
                }
                // The cost is passed as a negative amount and is deducted before any battle object
                // is started.
                ParameterManager.SetPhysicalValue(-value);
            }
 
			// Order: hide the reform UI and start button, clear the house selection, start
			// spawning, set the state to Running, then start the battle.
			reformWindow.SetActive(false);
			gameStartButton.gameObject.SetActive(false);
			SelectHouse.instance.DeleteHouse();
			EnemySpawn.instance.StartSpwan();
			GameManager.gameState = GameState.Running;
			BattleControll.instance.StartBattle();
		}

		/// <summary>
		/// 显示改造界面的英雄界面1
		/// </summary>
		void SelectHero1View()
		{
			// Each Select*View activates exactly one of the five grids. The two hero pages also
			// show heroSelectBtn and the other panels hide it.
			heroView.gameObject.SetActive(true);
			heroView2.gameObject.SetActive(false);
            houseView.gameObject.SetActive(false);
            superComboView.gameObject.SetActive(false);
            petView.gameObject.SetActive(false);
            heroSelectBtn.gameObject.SetActive(true);
		}

		/// <summary>
		/// 显示改造界面的英雄界面2
		/// </summary>
		void SelectHero2View()
		{
			// heroNext opens this second page and heroLast returns to the first.
			heroView.gameObject.SetActive(false);
			heroView2.gameObject.SetActive(true);
			houseView.gameObject.SetActive(false);
            superComboView.gameObject.SetActive(false);
            petView.gameObject.SetActive(false);
            heroSelectBtn.gameObject.SetActive(true);
        }

		/// <summary>
		/// 显示改造界面的战斗界面
		/// </summary>
		void SelectHouseView()
		{
			heroView.gameObject.SetActive(false);
			heroView2.gameObject.SetActive(false);
			houseView.gameObject.SetActive(true);
            superComboView.gameObject.SetActive(false);
            petView.gameObject.SetActive(false);
            heroSelectBtn.gameObject.SetActive(false);
        }

        void SelectSuperComboView()
        {
            heroView.gameObject.SetActive(false);
            heroView2.gameObject.SetActive(false);
            houseView.gameObject.SetActive(false);
            superComboView.gameObject.SetActive(true);
            petView.gameObject.SetActive(false);
            heroSelectBtn.gameObject.SetActive(false);
        }

        void SelectPetView()
        {
            heroView.gameObject.SetActive(false);
            heroView2.gameObject.SetActive(false);
            houseView.gameObject.SetActive(false);
            superComboView.gameObject.SetActive(false);
            petView.gameObject.SetActive(true);
            heroSelectBtn.gameObject.SetActive(false);
        }
}
