/*
 * Sets up the item panel before a stage. Awake takes a snapshot of ParameterManager.itemToggles
 * and resets ItemButton.itemNum. Start creates one ItemButton per item type under the grid and
 * turns on the toggles for up to two saved types. Init fills the stage name, score, combo and
 * stars.
 */
using UnityEngine;

public class SelectItem : MonoBehaviour
{
    public UILabel levelName;
    public UILabel scoreLabel;
    public UILabel comboLabel;

    public GameObject itemPrefab;
    public GameObject warningWindow;

    public UISprite[] starSprite;

    public UIGrid grid;

    int score;
    int combo;
    int star;

    ItemType[] list;

    ItemButton _ItemScript;
    GameObject _ItemButton;

    public static SelectItem instance;

    UIScrollView view;

    /// <summary>
    /// Sized from itemCount when the component is created; Start fills one slot per index.
    /// </summary>
    ItemButton[] itemBtns = new ItemButton[ParameterManager.itemCount];

    void Awake()
    {
        instance = this;
        list = new ItemType[ParameterManager.itemToggles.Count];
        // The snapshot is taken before Start turns toggles on, so later changes to itemToggles do
        // not alter which types are restored.
        ParameterManager.itemToggles.CopyTo(list);
        // Reset before any button is created in Start.
        ItemButton.itemNum = 0;
        view = grid.transform.parent.GetComponent<UIScrollView>();
    }

    void Start()
    {
        for (int i = 0; i < ParameterManager.itemCount; i++)
        {
            // The loop index doubles as the ItemType value and the itemdatas index, so both must
            // use the same order.
            itemBtns[i] = InitItemButton((ItemType)i, ParameterManager.itemdatas[i]);
        }

        // Only one or two saved types are restored; zero, or more than two, turns no toggle on.
        if (list.Length == 1)
        {
            SetToggleValue(list[0]);
        }
        else if (list.Length == 2)
        {
            SetToggleValue(list[0]);
            SetToggleValue(list[1]);
        }
    }

    public void Init()
    {
        for (int i = 0; i < 3; i++)
        {
            starSprite[i].enabled = false;
        }

        // Ids are zero-based: level 0 and stage 5 display "1-6".
        levelName.text = (ParameterManager.nowLevelId + 1) + "-" + (ParameterManager.nowStageId + 1);

        ParameterManager.GetScoreInfo(ref score, ref combo, ref star);

        scoreLabel.text = score.ToString();
        comboLabel.text = combo.ToString();

        // Enables the first star sprites in order; star 2 lights sprites 0 and 1.
        for (int i = 0; i < star; i++)
        {
            starSprite[i].enabled = true;
        }
    }

    void SetToggleValue(ItemType type)
    {
        itemBtns[(int)type].toggle.value = true;
    }

    ItemButton InitItemButton(ItemType _Type, ItemData _Data)
    {
        _ItemButton = Instantiate(itemPrefab) as GameObject;
        _ItemButton.transform.parent = grid.transform;
        _ItemButton.transform.localScale = Vector3.one;

        _ItemScript = _ItemButton.GetComponent<ItemButton>();
        _ItemScript.Init(warningWindow, _Data, _Type, view);

        return _ItemScript;
    }
}
