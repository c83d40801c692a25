/*
 * Loads building data the same way HeroJson loads heroes. Load chooses the English or default
 * resource by language, and getHouseJson turns each "housejson" element into a HouseJson keyed by
 * ID. The result is cached in housedatas on the shared instance.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class HouseJson {

	public int houseID;
	public string houseName;
	public string houseNameCN;
	public float houseHealth;

	public string houseSkillName;
	public string houseSkillExplain;
	public float houseSkillCD;
	
	public string housePassiveSkillsName;
	public string housePassiveSkills;
	public float housePassiveSkillsForce;
	public string houseProfile;

	public float housePassiveSkillsUp;

	public Dictionary<int, HouseJson> housedatas;
	public static readonly HouseJson instance = new HouseJson();
	
	public static HouseJson GetInstance()
	{
		return instance;
	}
	
	public Dictionary<int, HouseJson>  Load(){
        if (ParameterManager.language == GameInfo.Language.English)
        {
            this.housedatas = getHouseJson(Resources.Load<TextAsset>("Json/HouseJson_ENG").ToString());
        }
        else
        {
            this.housedatas = getHouseJson(Resources.Load<TextAsset>("Json/HouseJson").ToString());
        }
        return housedatas;
	}

	public Dictionary<int, HouseJson> getHouseJson(string json)
	{
		Dictionary<int,HouseJson> houses = new Dictionary<int, HouseJson>();
		
		JsonData packageList = JsonMapper.ToObject (json);
		// The root must hold a "housejson" array.
		JsonData rd = packageList["housejson"];
		for (int i = 0; i < rd.Count; i++)
		{
			HouseJson data = new HouseJson();
			data.houseID = int.Parse(rd[i]["ID"].ToString());
			data.houseName = rd[i]["Name"].ToString();
			data.houseNameCN = rd[i]["Name_CN"].ToString();
			data.houseHealth = float.Parse(rd[i]["Health"].ToString());
			data.housePassiveSkillsName = rd[i]["PassiveSkillsName"].ToString();
			data.housePassiveSkills = rd[i]["PassiveSkills"].ToString();
			data.housePassiveSkillsForce = float.Parse(rd[i]["PassiveSkillsForce"].ToString());
			data.houseSkillName = rd[i]["SkillName"].ToString();
			// Reads the key "SkillEexplain" exactly as spelled.
			data.houseSkillExplain = rd[i]["SkillEexplain"].ToString();
			data.houseSkillCD = float.Parse(rd[i]["SkillCD"].ToString());
			data.houseProfile = rd[i]["Profile"].ToString();
            // PassiveSkillsUp is read only in English mode; otherwise the field stays 0 and the
            // key may be absent.
            if (ParameterManager.language == GameInfo.Language.English)
			{
				data.housePassiveSkillsUp = float.Parse (rd [i] ["PassiveSkillsUp"].ToString ());
			}
			// A repeated ID makes Add throw.
			houses.Add(data.houseID, data);
		}
		return houses;
	}
}
