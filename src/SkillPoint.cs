/*
 * When this object is clicked, removes it from SkillPointController, spawns the SkillPoint prefab
 * at its position, and destroys its parent, which takes this object with it.
 */
using UnityEngine;

public class SkillPoint : MonoBehaviour
{

    SkillPoint _SkillPoint;
    GameObject skillPoint;
    // Use this for initialization
    void Start() {
        _SkillPoint = this;
        // Loaded once in Start, so each click only has to instantiate the prefab.
        skillPoint = (GameObject)Resources.Load("Prefabs/Object/SkillPoint");
    }

    void OnMouseDown()
    {
        SkillPointController.instance.RemovePos(_SkillPoint);
        Instantiate(skillPoint, transform.position, Quaternion.identity);
        Destroy(transform.parent.gameObject);
    }

}
