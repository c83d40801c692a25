/*
 * Builds three super combo toggles, Shandian, Shijian and Shitupao, with their unlock flags, then
 * turns on the one matching ParameterManager.superComboType. When its toggle turns on, each
 * callback writes the type and calls SetSuperComboSelectInfo with 1, 2 or 3, which is one above
 * the toggle's superComboUnlocked index.
 */
using UnityEngine;

public class SelectSuperCombo : MonoBehaviour
{
    public GameObject superComboButton;
    public UIGrid superComboView;

    UIToggle shandian;
    UIToggle shijian;
    UIToggle shitupao;
    GameObject _SuperComboButton;
    SuperComboSelectButton _Script;

    void Start()
    {
        shandian = NewSuperComboButton("Shandian", ParameterManager.superComboUnlocked[0]);
        EventDelegate.Add(shandian.onChange, SelectShandianfengbao);
        shijian = NewSuperComboButton("Shijian", ParameterManager.superComboUnlocked[1]);
        EventDelegate.Add(shijian.onChange, SelectShijiantingzhi);
        shitupao = NewSuperComboButton("Shitupao", ParameterManager.superComboUnlocked[2]);
        EventDelegate.Add(shitupao.onChange, SelectShitupao);

        superComboView.Reposition();

        // Setting value fires onChange, so the callback stores the current selection again.
        switch (ParameterManager.superComboType)
        {
            case SuperComboType.Shandian:
                shandian.value = true;
                break;
            case SuperComboType.Shijian:
                shijian.value = true;
                break;
            case SuperComboType.Shitupao:
                shitupao.value = true;
                break;
        }
    }

    /// <summary>
    /// Creates a button under the grid, applies the name and unlock flag, and returns its toggle
    /// for wiring.
    /// </summary>
    UIToggle NewSuperComboButton(string str, int unlock)
    {
        _SuperComboButton = Instantiate(superComboButton) as GameObject;
        _SuperComboButton.transform.parent = superComboView.transform;
        _SuperComboButton.transform.localScale = Vector3.one;

        _Script = _SuperComboButton.GetComponent<SuperComboSelectButton>();
        _Script.SetValue(str, unlock);

        return _Script.toggle;
    }

    public void SelectShandianfengbao()
    {
        // Ignores the onChange call for a toggle turning off.
        if (shandian.value)
        {
            ParameterManager.superComboType = SuperComboType.Shandian;
            ParameterManager.SetSuperComboSelectInfo(1);
        }
    }
    public void SelectShijiantingzhi()
    {
        if (shijian.value)
        {
            ParameterManager.superComboType = SuperComboType.Shijian;
            ParameterManager.SetSuperComboSelectInfo(2);
        }
    }
    public void SelectShitupao()
    {
        if (shitupao.value)
        {
            ParameterManager.superComboType = SuperComboType.Shitupao;
            ParameterManager.SetSuperComboSelectInfo(3);
        }
    }
}
