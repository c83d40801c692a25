/*
 * Shows the selected super combo on the upgrade screen: lock state, name sprite, power, cooldown,
 * explanation, art and, when unlocked, a spawned model. ChangeSuperCombo sets the index, replaces
 * the model and then calls Init, which reads the combo's data and fills the labels.
 */
using UnityEngine;
using LitJson;

public class SuperComboUpgrade : MonoBehaviour {

    public UISprite scName;
    public UITexture scImage;
    public UILabel powerLabel;
    public UILabel cdTimeLabel;
    public UILabel explainLabel;
    public GameObject[] supers;
    public GameObject superComboluck;

    private GameObject super;
    private int superComboId;
    private SuperComboJson data;
    public static SuperComboUpgrade initance;

    void Start()
    {
        initance = this;
    }
    /// <summary>
    /// 根据编号数据，初始化
    /// </summary>
    public void Init()
    {
        if (ParameterManager.superComboUnlocked[superComboId] == 1)
        {
            superComboluck.SetActive(false);
        }
        else
        {
            superComboluck.SetActive(true);
        }
        // scData is read one past the index, so combo 0 uses entry 1.
        data = ParameterManager.scData[superComboId + 1];
        scName.spriteName = data.scName +"Name";
        scName.MakePixelPerfect();
        scName.width *= 2;
        scName.height *= 2;
        powerLabel.text = data.power.ToString();
        cdTimeLabel.text = data.cdTime.ToString();
        explainLabel.text = data.scExplain;
        // Only indexes 0 to 2 have art; any other index keeps the previous texture.
        switch (superComboId)
        {
            case 0: scImage.mainTexture = Resources.Load("Textures/SuperCombo/SC_Shandian") as Texture ; break;
            case 1: scImage.mainTexture = Resources.Load("Textures/SuperCombo/SC_Shijian") as Texture; break;
            case 2: scImage.mainTexture = Resources.Load("Textures/SuperCombo/SC_Shitupao") as Texture; break;
        }
    }

    /// <summary>
    /// 更改当前显示的终极技能
    /// </summary>
    /// <param name="_ID"></param>
    public void ChangeSuperCombo(int _ID)
    {
        superComboId = _ID;
        // The previous model is destroyed before a new one is spawned.
        DeleteSuperCombo();
        if (ParameterManager.superComboUnlocked[_ID] == 1)
        {
            super = Instantiate(supers[_ID], transform.position, Quaternion.identity) as GameObject;
        }
        else
        {
            superComboluck.SetActive(true);
        }

        Init();
    }


    /// <summary>
    /// 销毁当前所显示的终极技能
    /// </summary>
    public void DeleteSuperCombo()
    {
        if (super != null)
        {
            Destroy(super);
        }
    }
}
