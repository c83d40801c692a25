/*
 * Drives a two-tab catalogue screen that lists heroes and enemies and shows one entry's details.
 * Awake builds one button per hero under the first child of the button scroll view and one per
 * enemy under the second, wiring unlocked buttons to a refresh method and giving locked ones a
 * lock image. The static btnId holds the selected record key, with hero keys from 10001 and enemy
 * keys from 40001. HeroRefresh and EnemyRefresh read that key from the ParameterManager
 * dictionaries, swap the single preview object and fill four sprites and four labels through
 * SetSprite. Switching tabs resets btnId to that tab's default entry, and the back button or
 * Escape calls SceneManager's ToMain.
 */
using UnityEngine;
using System.Collections.Generic;

public class BookController : MonoBehaviour
{
    //页面中的几个背景UISprite，id中取出图片名称，设置对应UISprite成员
    public UISprite mName;
    public UISprite attackTypeSprite;
    public UISprite subordinateSprite;
    public UISprite ageSprite;
    public UISprite profileSprite;

    //页面中几个UILabel成员
    public UILabel mAttackType;
    public UILabel mSubordinate;
    public UILabel mAge;
    public UILabel mProfile;

    // 生成的button的预制体
    public GameObject buttonPrefab;

    // 标签页，分英雄敌人，默认英雄
    public UIToggle heroToggle;
    public UIToggle enemyToggle;

    // 用于显示button的scrollview
    public UIScrollView btnView;
    // 用于显示内容的scrollview
    public UIScrollView showView;
    // scrollview绑定的scrollbar
    public UIScrollBar bar;
    // 返回按钮
    public UIButton backButton;

    /// <summary>
    /// Public and static, so other scripts can change it; both refresh methods index their
    /// dictionary with it, so it must hold a key from the matching range before either runs, or the
    /// lookup throws KeyNotFoundException.
    /// </summary>
    public static int btnId;//标记是否为英雄介绍
    private GameObject buttonObj;//资料图片

    /// <summary>
    /// The one preview instance on screen, kept across refreshes and replaced only when the
    /// selected name changes.
    /// </summary>
    GameObject headImage;//动画

    Dictionary<int, HeroJson> herodatas;//英雄数据字典
    Dictionary<int, EnemyJson> enemydatas;//敌人数据字典

    BookButtonID button;//生成的button上绑定的脚本

    /// <summary>
    /// btnId is set before the buttons are built, so the first hero key is in place before any
    /// refresh can run.
    /// </summary>
    void Awake()
    {
        //一进来就是英雄按键
        btnId = 10001;
        //获取数据
        herodatas = ParameterManager.heroData;
        enemydatas = ParameterManager.enemydatas;

        //初始化英雄按键
        InitHeroButton();
        //初始化敌人按键
        InitEnemyButton();

        //标签页添加选择动作
        EventDelegate.Set(heroToggle.onChange, SelectHero);
        EventDelegate.Set(enemyToggle.onChange, SelectEnemy);
        //返回按键添加动作
        EventDelegate.Add(backButton.onClick, SceneManager.GetInistance().ToMain);
    }

    void Start()
    {
        // Runs after every Awake has wired the toggles; setting the hero toggle raises its
        // onChange, which reaches SelectHero and shows entry 10001.
        heroToggle.value = true;
    }

    void Update()
    {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.GetInistance().ToMain();
		}
    }

    private void SelectHero()
    {
        // onChange fires when a toggle turns off as well as on, so only the toggle that became
        // active refreshes the panel.
        if (heroToggle.value)
        {
            btnId = 10001;
            HeroRefresh();
            // Scrolls the detail view back to its start, so a new entry is not shown part-way
            // down.
            bar.value = 0;
            showView.ResetPosition();
        }
    }

    private void SelectEnemy()
    {
        if (enemyToggle.value)
        {
			// 40004 is enemy index 3 (40004 - 40001), which is why the unlock flag checked next is
			// enemyUnlocked[3]: locked, the panel shows placeholders instead of data.
			btnId = 40004;
            if (ParameterManager.enemyUnlocked[3] == 1)
            {
                EnemyRefresh();
            }
            else
            {
                DefaultEnemy();
            }
            bar.value = 0;
            showView.ResetPosition();
        }
    }


    private void InitHeroButton()
    {
        // Hero keys are the index plus 10001, e.g. i = 2 gives 10003; a locked button gets no id,
        // no handler and no view.
        for (int i = 0; i < ParameterManager.RoleCount; i++)
        {
            buttonObj = (GameObject)Instantiate(buttonPrefab);
            buttonObj.transform.parent = btnView.transform.GetChild(0);
            // Reset after reparenting, so the new button keeps its prefab size under the grid.
            buttonObj.transform.localScale = Vector3.one;

            button = buttonObj.GetComponent<BookButtonID>();

            if (ParameterManager.roleUnlocked[i] == 1)
            {
                button.id = i + 10001;
                button.fresh += HeroRefresh;
                button.view = showView;
                button.SetHeroHeadImage(herodatas);
            }
            else
            {
                button.SetLockImage("HeroImage");

            }
        }
    }

    private void InitEnemyButton()
    {
        for (int i = 0; i < ParameterManager.EnemyCount; i++)
        {
            buttonObj = (GameObject)Instantiate(buttonPrefab);
            buttonObj.transform.parent = btnView.transform.GetChild(1);
            buttonObj.transform.localScale = Vector3.one;

            button = buttonObj.GetComponent<BookButtonID>();

            if (ParameterManager.enemyUnlocked[i] == 1)
            {
                button.id = i + 40001;
                button.fresh += EnemyRefresh;
                button.view = showView;
                button.SetEnemyHeadImage(enemydatas);

            }
            else
            {
                button.SetLockImage("EnemyImage");
            }
        }
    }

    private void HeroRefresh()
    {
        //替换动画
        if (headImage == null)
        {
            // The prefab path is built from the hero name, so every hero name needs a matching
            // prefab under Prefabs/Book.
            headImage = (GameObject)Instantiate(Resources.Load("Prefabs/Book/" + herodatas[btnId].heroName));
        }
        else
        {
            // Unity names an instance "<prefab>(Clone)", so a matching name means the same
            // character is already shown and no new instance is made.
            if (!headImage.name.Equals(herodatas[btnId].heroName + "(Clone)"))
            {
                Destroy(headImage);
                headImage = (GameObject)Instantiate(Resources.Load("Prefabs/Book/" + herodatas[btnId].heroName));
            }
        }


        SetSprite(herodatas[btnId].heroName, "Book_wuqi", "Book_congshu", "Book_nianling", "Book_yingxiong");
        mAttackType.text = herodatas[btnId].heroAttackType;
        mSubordinate.text = herodatas[btnId].heroSubordinate;
        mAge.text = herodatas[btnId].heroAge;
        mProfile.text = herodatas[btnId].heroProfile;
    }

    private void DefaultEnemy()
    {
        if (headImage != null)
        {
            // Removes the preview so a locked enemy shows no animation.
            Destroy(headImage);
            
        }
        // The enemy background sprites are used even here, so the placeholder page matches the
        // enemy layout.
        SetSprite(string.Empty, "Book_gongji", "Book_xueliang", "Book_yisu", "Book_guaiwu");
        mAttackType.text = "???";
        mSubordinate.text = "???";
        mAge.text = "???";
        mProfile.text = "???";
    }

    private void EnemyRefresh()
    {
        if (headImage == null)
        {
            headImage = (GameObject)Instantiate(Resources.Load("Prefabs/Book/" + enemydatas[btnId].enemyName));
        }
        else
        {
            if (!headImage.name.Equals(enemydatas[btnId].enemyName + "(Clone)"))
            {
                Destroy(headImage);
                headImage = (GameObject)Instantiate(Resources.Load("Prefabs/Book/" + enemydatas[btnId].enemyName));
            }
        }

        SetSprite(enemydatas[btnId].enemyName, "Book_gongji", "Book_xueliang", "Book_yisu", "Book_guaiwu");
        // Enemy pages show numeric stats converted to text in the same labels that hold hero text.
        mAttackType.text = enemydatas[btnId].power.ToString();
        mSubordinate.text = enemydatas[btnId].health.ToString();
        mAge.text = enemydatas[btnId].speed.ToString();
        mProfile.text = enemydatas[btnId].profile;
    }


    //设置中间的背景图片名字
    private void SetSprite(string name, string attackType, string subordinate, string age, string profile)
    {
        // The title sprite is named after the entry plus "Name"; MakePixelPerfect sets its native
        // size, which is then doubled, e.g. 120x40 becomes 240x80.
        mName.spriteName = name + "Name";
        mName.MakePixelPerfect();
        mName.width = mName.width * 2;
        mName.height = mName.height * 2;

        attackTypeSprite.spriteName = attackType;
        attackTypeSprite.MakePixelPerfect();

        subordinateSprite.spriteName = subordinate;
        subordinateSprite.MakePixelPerfect();

        ageSprite.spriteName = age;
        ageSprite.MakePixelPerfect();

        // This sprite is not made pixel perfect, so it keeps the size it already had.
        profileSprite.spriteName = profile;
    }
}
