/*
 * Pages through an array of comic images with one button. Each click shows the next page, and the
 * click after the last page records the comic as played when it matches HelperManager.manga, then
 * changes scene. Close records the comic, moves comic 0 on to the FirstBattle stage and returns to
 * scene selection, while End only shows teachBtn.
 */
using UnityEngine;

/// <summary>
/// 通用漫画播放类
/// </summary>

public class MangaController : MonoBehaviour
{
    public UITexture mangaTexture;              //获取漫画

    public GameObject teachBtn;
    public UIButton yes;                        //下一页
    public UIButton no;                         //退出
    public UIButton skip;                       //跳下一页
    public Texture2D[] manga;                   //漫画数组
    public int mangaID;                         //漫画类型
    public bool isTeach;

    private UIButton btn;
    private int _Page;                          //当前页数

    void Awake()
    {
        // GetComponentInChildren also searches this object itself, so the first UIButton found
        // here or below drives paging. manga needs at least one page, or indexing page 0 throws.
        btn = GetComponentInChildren<UIButton>();
        _Page = 0;
        mangaTexture.mainTexture = manga[_Page];
        EventDelegate.Add(btn.onClick, Next);
    }

    void Next()
    {
        // With three pages, the first two clicks show pages 1 and 2, and the third click ends the
        // comic.
        if (_Page < manga.Length - 1)
        {
            _Page++;
            mangaTexture.mainTexture =manga[_Page];
        }
        else
        {
            if (HelperManager.manga == mangaID)
            {
                HelperManager.GetInistance().MangaPlay(mangaID);
            }
            Teach();
        }
    }

    void Teach()
    {
        // New players go on to loading; every other state returns to scene selection.
        if (HelperManager.state == HelperManager.HelpState.NewPlayer)
        {
            SceneManager.GetInistance().ToLoading();
        }
        else
        {
            SceneManager.GetInistance().ToSelectScene();
        }
    }
    /// <summary>
    /// 退出漫画播放界面
    /// </summary>
    private void Close()
    {
        //标记教程完成
        HelperManager.GetInistance().MangaPlay(mangaID);
        // Only comic 0 also advances the tutorial to the FirstBattle stage.
        if (mangaID == 0)
        {
            HelperManager.GetInistance().SetStage(HelperManager.HelpState.FirstBattle);
        }
        SceneManager.GetInistance().ToSelectScene();
    }

    //开启下一页按钮
    private void End()
    {
        teachBtn.SetActive(true);
    }

}
