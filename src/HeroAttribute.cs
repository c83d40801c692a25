/*
 * Holds one hero's stats, seeded from HeroJson with the defaults kept alongside. Init rebuilds
 * them for the current lv. LevelUp charges gold through ParameterManager.SetGold and, only when
 * that returns true, raises lv by one up to 10, recomputes the stats, shows a level-up effect and
 * reports the event.
 */
using UnityEngine;

public class HeroAttribute {

    //升级数值
    public int lv;

    public int cost;

    public float power;

    public float defPower;

    public float speed;

    public float cdTime;

    public float skillForce;

    //默认属性
    public float defSpeed;

    public float defCDTime;

    public float defSkillForce;

    public float mode1Factor;

    public float mode2Factor;

    public float mode3Factor;

    public float _Power;

    public float _SkillPower;

    public float _Speed;

    public float _CDTime;

    public string heroName;

    private string heroNameCN;

    private GameObject levelUpEffect;

    public HeroAttribute(HeroJson heroJson) {
        cost = heroJson.cost;
        power = heroJson.power;
        defPower = power;
        speed = heroJson.speed;
        defSpeed = speed;
        mode1Factor = heroJson.mode1Factor;
        mode2Factor = heroJson.mode2Factor;
        mode3Factor = heroJson.mode3Factor;
        skillForce = heroJson.skillFactor;
        cdTime = heroJson.skillCD;
        defCDTime = cdTime;
        heroName = heroJson.heroName;
        heroNameCN = heroJson.heroNameCN;
    }
    /// <summary>
    /// Rebuilds stats for level lv; LevelUp gives the same at each level.
    /// </summary>
    public void Init() {
        // With defPower 50 at lv 3: (int)(50 + 50 × 2 × 0.2) = 70, plus PowerForce 3 × 4 / 2 = 6,
        // giving 76. Speed gains 10 and cdTime loses 1 for each level above 1.
        power = PowerUp(lv - 1);
        speed = defSpeed + (lv - 1) * 10;
        cdTime = defCDTime - (lv - 1);
        _Power = lv * 0.1f;
        _SkillPower = lv * 0.1f;
        _CDTime = lv * 0.1f;
        _Speed = lv * 0.1f;
    }

    //人物升级
    public void LevelUp(int useMoney) {
        if (lv < 10) {
            if (ParameterManager.SetGold(-useMoney)) {
                // lv is raised before PowerUp, because PowerForce reads the new lv.
                lv = LvUp();
                power = PowerUp(lv - 1);
                speed = SpeedUp();
                cdTime = CDTimeUp();
                _Power += 0.1f;
                _SkillPower += 0.1f;
                _CDTime += 0.1f;
                _Speed += 0.1f;
                // The effect prefab is loaded once and reused for later level-ups.
                if (levelUpEffect == null) {
                    levelUpEffect = Resources.Load("Prefabs/Effect/LevelUp") as GameObject;
                }
                CustomCount.instance.setType("升级" + heroNameCN);
                CountlyManager.Emit("升级" + heroNameCN, 1, 0, null);
                Object.Instantiate(levelUpEffect);
            }
        }
    }

    //等级提高一级
    public int LvUp() {
        return lv + 1;
    }

    //每次升级额外加成
    public int PowerForce() {
        return lv * (1 + lv) / 2;
    }

    //攻击力提升
    public int PowerUp(int l) {
        return (int)(defPower + defPower * l * 0.2f) + PowerForce();
    }

    //速度提高
    public float SpeedUp() {
        return speed + 10;
    }

    //技能攻击力提升
    public float SkillUp() {
        // Uses one more 20% step than power does. At lv 3 with defPower 50, PowerUp(3) is 80 + 6 =
        // 86, and adding 3 + 1 gives 90 × skillForce.
        return (PowerUp(lv) + lv + 1) * skillForce;
    }

    //CD减少
    public float CDTimeUp() {
        return cdTime - 1;
    }
}
