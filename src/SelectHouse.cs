/*
 * Builds the house selection list and shows the chosen house model. Start spawns the current
 * house's Show prefab at insPos, creates one toggle per houseAttribute entry with its unlock flag,
 * wires toggle i to callback i, and turns on the toggle for ParameterManager.houseID. A callback
 * whose toggle turns on stores the choice, and ChangeHouse swaps the model.
 */
using UnityEngine;

public class SelectHouse : MonoBehaviour {
    public GameObject houseButton;
    public UIGrid houseView;
    /// <summary>
    /// Fixed world position for the house model, used in Start and ChangeHouse.
    /// </summary>
    Vector3 insPos = new Vector3(-6.5f, -3.8f, 0);

    GameObject house;
    GameObject housePrefab;
    UIToggle[] houseToggle;
    GameObject _HouseButton;
    HouseSelectButton _Script;

    public static SelectHouse instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        housePrefab = Resources.Load("Prefabs/House/" + ParameterManager.houseAttribute[ParameterManager.houseID].houseName + "Show") as GameObject;
        house = Instantiate(housePrefab, insPos, Quaternion.identity) as GameObject;

        // Callbacks are matched to toggles by index, so this array must follow houseAttribute
        // order and cover every entry.
        EventDelegate.Callback[] _CallBackArray = { SelectMonvzhijia, SelectDiguoyaosai, SelectJinglingshuwu };

        houseToggle = new UIToggle[ParameterManager.houseAttribute.Length];
        for (int i = 0; i < ParameterManager.houseAttribute.Length; i++)
        {
            houseToggle[i] = NewHouseButton(ParameterManager.houseAttribute[i].houseName, ParameterManager.houseUnlocked[i]);
            EventDelegate.Add(houseToggle[i].onChange, _CallBackArray[i]);
        }

        houseView.Reposition();

        // Setting value fires the toggle's onChange, which runs the matching callback and
        // ChangeHouse. A houseID outside 0 to 2 turns no toggle on.
        switch (ParameterManager.houseID)
        {
            case 0:
                houseToggle[0].value = true;
                break;
            case 1:
                houseToggle[1].value = true;
                break;
            case 2:
                houseToggle[2].value = true;
                break;
        }
    }

    UIToggle NewHouseButton(string str, int unlock)
    {
        // _HouseButton and _Script are scratch fields, overwritten for each button.
        _HouseButton = Instantiate(houseButton) as GameObject;
        _HouseButton.transform.parent = houseView.transform;
        _HouseButton.transform.localScale = Vector3.one;

        _Script = _HouseButton.GetComponent<HouseSelectButton>();
        _Script.SetValue(str, unlock);

        return _Script.toggle;
    }

    public void SelectMonvzhijia()
    {
        // onChange also fires when a toggle turns off, so only the toggle turning on acts.
        if (houseToggle[0].value)
        {
            ParameterManager.SetHouseSelectInfo(0);
            ChangeHouse();
        }
    }
    public void SelectDiguoyaosai()
    {
        if (houseToggle[1].value)
        {
            ParameterManager.SetHouseSelectInfo(1);
            ChangeHouse();
        }
    }
    public void SelectJinglingshuwu()
    {
        if (houseToggle[2].value)
        {
            ParameterManager.SetHouseSelectInfo(2);
            ChangeHouse();
        }
    }

    /// <summary>
    /// Removes the slot effects and the old model, then loads the prefab named by
    /// ParameterManager.houseID as it stands after SetHouseSelectInfo. Player health is
    /// reinitialised last.
    /// </summary>
    void ChangeHouse()
    {
        ReformController.instance.DestroyEffect();

        Destroy(house);

        housePrefab = Resources.Load("Prefabs/House/" + ParameterManager.houseAttribute[ParameterManager.houseID].houseName + "Show") as GameObject;
        house = Instantiate(housePrefab, insPos, Quaternion.identity) as GameObject;

        ParameterManager.InitPlayerHealth();
    }

    public void DeleteHouse()
    {
        ReformController.instance.DestroyEffect();
        Destroy(house);
    }
}
