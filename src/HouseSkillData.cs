/*
 * Gates a house skill: Skill spends one skill point, sets isPlaying, runs the subclass's _Skill
 * and starts its CD.
 */
using UnityEngine;

public abstract class HouseSkillData : MonoBehaviour
{

    /// <summary>
    /// 房子的技能CD
    /// </summary>
    [HideInInspector]
    public SkillCD skillCD;
    /// <summary>
    /// 判定房子是否正在使用技能
    /// </summary>
    public bool isPlaying;

    private void Awake()
    {
        isPlaying = false;
    }

    public abstract void _Skill();//房子使用技能的内容

    /// <summary>
    /// 判定房子是否能使用技能，若可以则使用技能
    /// </summary>
    public void Skill()
    {
        if (!isPlaying)
        {
            // isPlaying is not cleared here, so later calls only warn until something resets it;
            // with zero points nothing happens.
            if (ParameterManager.skillPoint - 1 >= 0)
            {
                isPlaying = true;
                ParameterManager.skillPoint--;
                _Skill();
                skillCD.UseIt();
            }
        }
        else
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("技能正在释放中…");
        }
    }

}
