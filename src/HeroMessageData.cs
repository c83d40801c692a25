/*
 * Holds one hero's display and shop data copied from a HeroJson entry. Both extra modes start
 * locked and the mode starts as the default until other code changes them.
 */
using UnityEngine;

/// <summary>
/// 英雄职业类
/// </summary>
public class HeroMessageData
{
    public string heroName; 
    public string heroNameCN; 
    public string mode_default_name; //职业默认模式名称
    public string mode_default_explain; //职业默认模式的说明
    public string mode_1_name; //职业模式1名称
    public string mode_1_explain; //职业模式1的说明
    public string mode_2_name; //职业模式2名称
    public string mode_2_explain; //职业模式2的说明
    public string skillExplain; //职业大招说明

    public bool isMode1; //职业模式1是否可用
    public bool isMode2; //职业模式2是否可用
    public int price; //职业的价值
    public int rmb; //当此等级为满级时的氪金花费

    public AttackMode mode; //职业模式，默认为0模式

    /// <summary>
    /// 对英雄的职业进行初始化，从Json中获取
    /// </summary>
    /// <param name="heroJson">英雄的Json数据</param>
    public HeroMessageData(HeroJson heroJson)
    {
        this.heroName = heroJson.heroName;
        this.heroNameCN = heroJson.heroNameCN;
        isMode1 = false;
        isMode2 = false;
        mode = AttackMode.DefaultMode;
        // The JSON numbers its modes from 1, so mode1 feeds the default mode, mode2 feeds mode 1
        // and mode3 feeds mode 2; the explanation fields below follow the same shift.
        mode_default_name = heroJson.mode1Name;
        mode_1_name = heroJson.mode2Name;
        mode_2_name = heroJson.mode3Name;
        mode_default_explain = heroJson.mode1Explain;
        mode_1_explain = heroJson.mode2Explain;
        mode_2_explain = heroJson.mode3Explain;
        skillExplain = heroJson.skillExplain;
        price = heroJson.heroPrice;
        rmb = heroJson.rmb;
    }
}
