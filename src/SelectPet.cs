/*
 * Builds the pet toggles and swaps the spawned pet when a toggle turns on. Each select callback
 * destroys the current pet, stores the choice, spawns the pet prefab, and sets doubleGold and the
 * guard stone state. Start turns on the toggle for ParameterManager.petID and also calls that
 * callback directly.
 */
using UnityEngine;

public class SelectPet : MonoBehaviour
{
    public GameObject petButton;
    public UIGrid petView;

    GameObject pet;
    GameObject petPrefab;
    UIToggle[] petToggle;
    GameObject _PetButton;
    PetSelectButton _Script;

    public static SelectPet instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Callback i is wired to pet toggle i, so this order must match petName and petUnlocked.
        EventDelegate.Callback[] _CallBackArray = { SelectGuard, SelectGold };

        petToggle = new UIToggle[ParameterManager.houseAttribute.Length];
        for (int i = 0; i < ParameterManager.PetCount; i++)
        {
            petToggle[i] = NewPetButton(ParameterManager.petName[i], ParameterManager.petUnlocked[i]);
            EventDelegate.Add(petToggle[i].onChange, _CallBackArray[i]);
        }

        petView.Reposition();

        // The callback can run twice here, once through onChange and once directly. Because each
        // call destroys the previous pet first, only the last spawned pet is kept.
        switch (ParameterManager.petID)
        {
            case 0:
                petToggle[0].value = true;
                SelectGuard();
                break;
            case 1:
                petToggle[1].value = true;
                SelectGold();
                break;
        }
    }

    UIToggle NewPetButton(string str, int unlock)
    {
        _PetButton = Instantiate(petButton) as GameObject;
        _PetButton.transform.parent = petView.transform;
        _PetButton.transform.localScale = Vector3.one;

        _Script = _PetButton.GetComponent<PetSelectButton>();
        _Script.SetValue(str, unlock);

        return _Script.toggle;
    }

    public void SelectGuard()
    {
        // Ignores the onChange call for a toggle turning off.
        if (petToggle[0].value)
        {
            DeletePet();

            ParameterManager.SetPetSelectInfo(0);

            petPrefab = Resources.Load("Prefabs/Pet/GuardPet") as GameObject;
            pet = Instantiate(petPrefab) as GameObject;
            
            // The guard pet sets doubleGold 1 and guard stone state 2; the gold pet sets 2 and 1.
            ParameterManager.doubleGold = 1;
            ParameterManager.SetGuardStoneState(2);
        }
    }
    public void SelectGold()
    {
        if (petToggle[1].value)
        {
            DeletePet();

            ParameterManager.SetPetSelectInfo(1);

            petPrefab = Resources.Load("Prefabs/Pet/GoldPet") as GameObject;
            pet = Instantiate(petPrefab) as GameObject;
            
            ParameterManager.doubleGold = 2;
            ParameterManager.SetGuardStoneState(1);
        }
    }

    public void DeletePet()
    {
        Destroy(pet);
    }
}
