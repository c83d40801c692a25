/*
 * Describes one super combo record. Through its shared instance, it loads every record from a JSON
 * TextAsset chosen by ParameterManager.language, keyed by ID.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class SuperComboJson {

	public int scID;
	public string scName;
	public string scName_CN;
	public string scExplain;
	public int cost;
	public int power;
	public int cdTime;



	/// <summary>
	/// Filled only on the shared instance by Load; per-record objects created during parsing leave
	/// it null.
	/// </summary>
	public Dictionary<int,SuperComboJson> scdatas;


	public SuperComboJson() {



	}


	public static readonly SuperComboJson instance = new SuperComboJson();
	public static SuperComboJson GetInstance() {
		return instance;
	}

	public Dictionary<int,SuperComboJson> Load(){

		if (ParameterManager.language == GameInfo.Language.English) {
			// Any language other than English falls back to the default SuperComboJson file.
			scdatas=getSuperComboJson(Resources.Load<TextAsset>("Json/SuperComboJson_ENG").ToString());

		} else {
			scdatas=getSuperComboJson(Resources.Load<TextAsset>("Json/SuperComboJson").ToString());
		}
		return scdatas;
	}

	public Dictionary<int,SuperComboJson> getSuperComboJson (string json){
		Dictionary<int,SuperComboJson> list=new Dictionary<int, SuperComboJson>();
		JsonData Jason = JsonMapper.ToObject (json);
		// Records come from the array under "Ultimatejson"; numeric fields go through int.Parse,
		// so a non-integer value throws.
		JsonData aData = Jason ["Ultimatejson"];
		for (int i = 0; i < aData.Count; i++) {
			SuperComboJson data=new SuperComboJson();
			data.scID=int.Parse(aData[i]["ID"].ToString());
			data.scName=aData[i]["Name"].ToString();
			data.scName_CN=aData[i]["Name_CN"].ToString();
			data.scExplain=aData[i]["Profile"].ToString();
			data.cost= int.Parse(aData[i]["Cost"].ToString());
			data.power= int.Parse(aData[i]["Power"].ToString());
			data.cdTime= int.Parse(aData[i]["CoolDown"].ToString());
			// Dictionary.Add throws on a repeated ID, so IDs in the file must be unique.
			list.Add(data.scID,data);
		}
		return list;
	}

}
