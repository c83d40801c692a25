/*
 * Serves as both the hero row type and its loader. Load picks the English or default JSON resource
 * from ParameterManager.language, parses the "herojson" array into a dictionary keyed by ID,
 * caches it in herodatas on the shared instance and returns it. Rows built by the parser are
 * separate HeroJson objects whose herodatas stays null.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class HeroJson  {

	public int heroID;
	//角色名称
	public string heroName;
	//角色名称
	public string heroNameCN;
	//角色所属
	public string heroSubordinate;
	//角色职业
	public string heroAttackType;
	//角色年龄
	public string heroAge;
	//角色简介
	public string heroProfile;
	//角色价格
	public int heroPrice;
	//角色体力
	public float power;
	//角色速度
	public float speed;
	//角色技能CD
	public int skillCD;
	//角色技能耗蓝
	public int cost;
	
	//须有钻石数量
	public int rmb;

	//角色模式1下一次攻击的伤害提升倍数
	public float mode1Factor;
	//角色模式2下一次攻击的命中后AOE大小
	public float mode2Factor;
	//角色模式3下召唤子弹的速度
	public float mode3Factor;
	//角色的技能伤害提升倍数
	public float skillFactor;

	//角色模式1名称
	public string mode1Name;
	//角色模式2名称
	public string mode2Name;
	//角色模式3名称
	public string mode3Name;
	//角色模式1加成介绍
	public string mode1Explain;
	//角色模式2加成介绍
	public string mode2Explain;
	//角色模式3加成介绍
	public string mode3Explain;
	//角色技能介绍   
	public string skillExplain;
	public Dictionary<int, HeroJson> herodatas;
	/// <summary>
	/// Shared loader instance; the data only exists after Load has been called on it.
	/// </summary>
	public static readonly HeroJson instance = new HeroJson();

	public static HeroJson GetInstance()
	{
		return instance;
	}

    public Dictionary<int, HeroJson>  Load(){
        if (ParameterManager.language == GameInfo.Language.English)
        {
            // If the resource is missing, Resources.Load returns null and ToString throws.
            this.herodatas = getHeroJson(Resources.Load<TextAsset>("Json/HeroJson_ENG").ToString());
        }
        else
        {
            this.herodatas = getHeroJson(Resources.Load<TextAsset>("Json/HeroJson").ToString());
        }
        return herodatas;
    }

    public Dictionary<int, HeroJson> getHeroJson(string json)
    {
	    Dictionary<int,HeroJson> heroes = new Dictionary<int, HeroJson>();

		JsonData packageList = JsonMapper.ToObject (json);
        // The JSON root must hold a "herojson" array; each element is one hero.
        JsonData rd = packageList["herojson"];
        for (int i = 0; i < rd.Count; i++)
        {
    		HeroJson data = new HeroJson();
    		// int.Parse and float.Parse throw on missing or malformed fields, and float.Parse
    		// follows the current culture's decimal separator.
    		data.heroID = int.Parse(rd[i]["ID"].ToString());
    		data.heroName = rd[i]["Name"].ToString();
			data.heroNameCN = rd[i]["Name_CN"].ToString();
			data.heroSubordinate = rd[i]["Subordinate"].ToString();
			data.heroAttackType = rd[i]["AttackType"].ToString();
			data.heroAge = rd[i]["Age"].ToString();
			data.heroProfile = rd[i]["Profile"].ToString();
    		data.heroPrice = int.Parse(rd[i]["Price"].ToString());
    		data.power = float.Parse(rd[i]["Power"].ToString());
    		data.speed = float.Parse(rd[i]["Speed"].ToString());
    		data.skillCD = int.Parse(rd[i]["SkillCD"].ToString());
    		data.cost = int.Parse(rd[i]["Cost"].ToString());
			data.mode1Factor = float.Parse(rd[i]["Mode1Factor"].ToString ());
			data.mode2Factor = float.Parse (rd [i] ["Mode2Factor"].ToString());
			data.mode3Factor = float.Parse (rd [i] ["Mode3Factor"].ToString());
			data.skillFactor = float.Parse (rd [i] ["SkillFactor"].ToString());
			data.mode1Name = rd[i]["Mode1Name"].ToString();
			data.mode2Name = rd[i]["Mode2Name"].ToString();
			data.mode3Name = rd[i]["Mode3Name"].ToString();
			data.mode1Explain = rd[i]["Mode1Explain"].ToString();
			data.mode2Explain = rd[i]["Mode2Explain"].ToString();
			data.mode3Explain = rd[i]["Mode3Explain"].ToString();
			// The key is read as "SkillEexplain", so the JSON must use that exact spelling.
			data.skillExplain = rd[i]["SkillEexplain"].ToString();
			// rmb is filled from the "Ring" field.
			data.rmb = int.Parse (rd [i] ["Ring"].ToString ());
    		// Dictionary.Add throws on a repeated ID, which aborts the whole load.
    		heroes.Add(data.heroID, data);
        }
        return heroes;
    }
}
