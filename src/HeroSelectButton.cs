using UnityEngine;

/// <summary>
/// One hero in the formation's hero list: its picture and three buttons that put the hero on the
/// house's top, center or bottom spot. A hero already on another spot changes places with the one
/// standing there; a hero from the list sends that one back to the list. The choice is saved at
/// once, and the spots of ReformController show it.
/// </summary>
public class HeroSelectButton : MonoBehaviour
{
    public UITexture heroImage;

    public UIButton topButton;
    public UIButton centerButton;
    public UIButton bottomButton;

    string heroName;

    static readonly string[] spots = { "Pos_Top", "Pos_Center", "Pos_Bottom" };

    /// <summary>
    /// unlock 0 means not owned: the picture is drawn black and the buttons take no click.
    /// </summary>
    public void SetValue(int heroID, int unlock)
    {
        heroName = ParameterManager.heroAttribute[heroID].heroName;
        heroImage.mainTexture = Resources.Load("Textures/HeroImage/" + heroName) as Texture2D;

        if (unlock == 0)
        {
            heroImage.color = new Color(0, 0, 0);
            topButton.enabled = false;
            centerButton.enabled = false;
            bottomButton.enabled = false;
            return;
        }
        EventDelegate.Add(topButton.onClick, () => Place(0));
        EventDelegate.Add(centerButton.onClick, () => Place(1));
        EventDelegate.Add(bottomButton.onClick, () => Place(2));
    }

    void Place(int spot)
    {
        string[] names = { ParameterManager.topHeroName, ParameterManager.centerHeroName, ParameterManager.bottomHeroName };
        int from = System.Array.IndexOf(names, heroName);
        if (from == spot)
        {
            return;
        }
        if (from >= 0)
        {
            names[from] = names[spot];
        }
        names[spot] = heroName;

        ParameterManager.topHeroName = names[0];
        ParameterManager.centerHeroName = names[1];
        ParameterManager.bottomHeroName = names[2];
        ParameterManager.SetHeroSelectInfo();

        for (int i = 0; i < spots.Length; i++)
        {
            Show(ReformController.instance.transform.FindChild(spots[i]), names[i]);
        }
        //新手教学：英雄上阵后关闭提示，结束引导
        SecondTeachManager.instance.CloseCol();
        SecondTeachManager.instance.HelperEnd();
    }

    /// <summary>
    /// Puts the hero's preview on its spot, as ReformController does when the window opens.
    /// </summary>
    static void Show(Transform spot, string name)
    {
        foreach (Transform old in spot)
        {
            Destroy(old.gameObject);
        }
        if (!name.Equals(string.Empty))
        {
            Vector3 pos = spot.position;
            pos.z -= 0.5f;
            GameObject show = Instantiate(Resources.Load("Prefabs/HeroShow/" + name + "Show"), pos, Quaternion.identity) as GameObject;
            show.transform.parent = spot;
        }
    }
}
