/*
 * Skill point that plays its animator on enable. When Move is called, it flies in a straight line
 * to (-7, 4.5, 0) over moveTime seconds, grants a skill point through SetSkillPoint, and destroys
 * itself. For new players it also reports the pickup to FirstTeachManager.
 */
using UnityEngine;

public class SkillPointMove : MonoBehaviour
{
    public float moveTime;
    public Animator anim;

    private Vector3 pos;
    private bool isFirst;

    void Awake()
    {
        isFirst = true;
        // The two-argument Vector3 constructor sets z to 0.
        pos = new Vector3(-7, 4.5f);
    }

    void OnEnable()
    {
        if (isFirst)
        {
            anim.enabled = true;
            anim.Play(0);
        }
        else
        {
            isFirst = false;
        }
    }

    void OnDisable()
    {
        // Stopping the tween when the object is disabled mid-flight means Clear does not run for
        // that flight.
        iTween.Stop(this.gameObject);
    }

    public void Move()
    {
        anim.enabled = false;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", pos, "time", moveTime,
                                                   "easeType", iTween.EaseType.linear,
                                                   "oncomplete", "Clear"));
    }

    void Clear()
    {
        // FirstTeachManager hears of the pickup only in the NewPlayer state; the skill point
        // itself is granted in every state.
        if (HelperManager.state == HelperManager.HelpState.NewPlayer)
        {
            FirstTeachManager.instance.GetSkillPoint();
        }
        ParameterManager.SetSkillPoint();
        iTween.Stop(this.gameObject);
        Destroy(this.gameObject);
    }
}
