/*
 * Shows a hero, enemy or lock picture on a book entry and, when its toggle changes, stores its id
 * in a static on BookController, resets the scroll view and raises fresh. Awake caches the toggle
 * and texture, so both must be on the same object.
 */
using UnityEngine;
using System.Collections.Generic;
public class BookButtonID : MonoBehaviour {

    public delegate void Refresh();
    public event Refresh fresh;
    public BookController controll;
    public UIScrollView view;
    public int id;
    UIToggle button;
    UITexture headImage;

    void Awake()
    {
        button = GetComponent<UIToggle>();
        headImage = GetComponent<UITexture>();
    }
    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(button.onChange, ToRefresh);
    }

    public void SetHeroHeadImage(Dictionary<int, HeroJson> hero)
    {
        //设置图片
        headImage.mainTexture = Resources.Load("Textures/HeroImage/" + hero[id].heroName + "Head")
                                as Texture;
    }

    public void SetEnemyHeadImage(Dictionary<int, EnemyJson> enemy)
    {
        //设置图片
        headImage.mainTexture = Resources.Load("Textures/EnemyImage/" + enemy[id].enemyName)
                                as Texture;
    }

	public void SetLockImage(string str)
	{
		//设置图片
		headImage.mainTexture = Resources.Load("Textures/" + str + "/Lock")
			as Texture;
		// A locked entry loses its collider and can no longer be clicked.
		gameObject.collider.enabled = false;
	}

    void ToRefresh()
    {
        BookController.btnId = id;
        view.ResetPosition();

        fresh();
    }
}
