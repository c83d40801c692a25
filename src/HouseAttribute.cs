/*
 * Keeps one house's level-based stats. The constructor copies the JSON values into both the live
 * and def fields, Init rebuilds the live values from lv, and LevelUp pays gold and raises each
 * stat by one level's step. Each level adds 100 health, subtracts 1 from the CD and adds 0.01
 * skill force, while _Health and _CDTime rise by 0.1.
 */
using UnityEngine;

/// <summary>
/// 房屋的属性
/// </summary>
public class HouseAttribute
{
    public int lv; //房屋等级
    public float health; //房屋的血量
    public float cdTime;
    public float skillForce;

    public float defHealth; //房屋默认血量
    public float defCDTime;
    public float defSkillForce;

    public float _Health; //备份房屋血量
    public float _CDTime;
    /// <summary>
    /// 房子的英文名称
    /// </summary>
    public string houseName;
    /// <summary>
    /// 房子的中文名称
    /// </summary>
    public string houseNameCN;
    /// <summary>
    /// 房子被动技能描述
    /// </summary>
    public string housePassiveSkills;
    /// <summary>
    /// 主动技能描述
    /// </summary>
    public string houseSkillExplain;
    private GameObject levelUpEffect; //升级特效


    public HouseAttribute(HouseJson houseJson)
    {
        this.houseName = houseJson.houseName;
        this.houseNameCN = houseJson.houseNameCN;
        this.health = houseJson.houseHealth;
        defHealth = health;
        this.cdTime = houseJson.houseSkillCD;
        defCDTime = cdTime;
        this.skillForce = houseJson.housePassiveSkillsForce;
        defSkillForce = skillForce;
        this.housePassiveSkills = houseJson.housePassiveSkills;
        this.houseSkillExplain = houseJson.houseSkillExplain;
    }

    public  void Init()
    {
        // Set lv before calling this. Level 1 gives the default values; for example, lv 4 with
        // defHealth 500 and defCDTime 10 gives health 800, cdTime 7, skillForce default plus 0.03,
        // and 0.4 for _CDTime and _Health.
        health = defHealth + ((lv - 1) * 100);
        cdTime = defCDTime - ((lv - 1) * 1);
        skillForce = defSkillForce + ((lv - 1) *0.01f); 

        _CDTime = lv * 0.1f;
        _Health = lv * 0.1f;
    }

    public void LevelUp(int useMoney)
    {
        // lv < 10 is tested first, so at level 10 SetGold is never called and no gold is taken;
        // the else branch then shows the same warning as a failed payment.
        if ((lv < 10) && ParameterManager.SetGold(-useMoney))
        {

            lv = LvUp();
            health = HealthUp();
            skillForce = SkillForceUp();
            cdTime = CDTimeUp();
            _Health += 0.1f;
            _CDTime += 0.1f;

            //使用房屋升级特效
            if (levelUpEffect == null)
                levelUpEffect = Resources.Load("Prefabs/Effect/LevelUp") as GameObject;

            CustomCount.instance.setType("升级" + houseNameCN);
            CountlyManager.Emit("升级" + houseNameCN, 1);
            //播放升级特效
            MonoBehaviour.Instantiate(levelUpEffect);
        }
        else
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("您的余额不足");
        }
    }
    public int LvUp()
    {
        return lv + 1;
    }
    public float HealthUp()
    {
        return health + 100;
    }
    public float SkillForceUp()
    {
        return skillForce + 0.01f;
    }
    public float CDTimeUp()
    {
        return cdTime - 1;
    }
}
