/*
 * Loads item definitions from the "propjson" array of the language-specific resource into a
 * dictionary keyed by ID, cached in itemdatas on the shared instance.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;

public class ItemJson {
	
	public int itemID;
	
	public string itemName;
	public string itemNameCN;
	public string itemExplain;
	public int price;
	public int duration;
	public int cdTime;

	public Dictionary<int, ItemJson> itemdatas;
	public static readonly ItemJson instance = new ItemJson();
	
	public static ItemJson GetInstance()
	{
		return instance;
	}
	
	public Dictionary<int, ItemJson>  Load(){
        if (ParameterManager.language == GameInfo.Language.English)
        {
            this.itemdatas = getItemJson(Resources.Load<TextAsset>("Json/ItemJson_ENG").ToString());
        }
        else
        {
            this.itemdatas = getItemJson(Resources.Load<TextAsset>("Json/ItemJson").ToString());
        }
        return itemdatas;
	}

	public Dictionary<int, ItemJson> getItemJson(string json)
	{
		Dictionary<int,ItemJson> items = new Dictionary<int, ItemJson>();
		
		JsonData packageList = JsonMapper.ToObject (json);
		JsonData rd = packageList["propjson"];
		for (int i = 0; i < rd.Count; i++)
		{
			ItemJson data = new ItemJson();
			data.itemID = int.Parse(rd[i]["ID"].ToString());
			data.itemName = rd[i]["Name"].ToString();
			data.itemNameCN = rd[i]["Name_CN"].ToString();
			// itemExplain comes from the "Profile" field.
			data.itemExplain = rd[i]["Profile"].ToString();
			data.price = int.Parse(rd[i]["Price"].ToString());
			data.duration = int.Parse(rd[i]["Duration"].ToString());
			data.cdTime = int.Parse(rd[i]["CoolDown"].ToString());

			// A repeated ID makes Add throw.
			items.Add(data.itemID, data);
		}
		return items;
	}
}
