/*
 * Parses a JSON array of shop entries into price and tag records through the shared instance,
 * keyed by each entry's position in the array.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class WPShopJson : MonoBehaviour {
    public int price;
    public string shopTag;

    Dictionary<int, WPShopJson> ThemeList;

    private static readonly WPShopJson instance = new WPShopJson();
    public static WPShopJson GetInstance()
    {
        return instance;
    }

    public Dictionary<int, WPShopJson> GetSpawnJson(string s)
    {
		// A new dictionary is made on every call, so results returned earlier are not altered.
		ThemeList = new Dictionary<int, WPShopJson>();
        Json(s);
        return ThemeList;
    }


    void Json(string str)
    {
        JsonData jsonData = JsonMapper.ToObject(str);

        for (int i = 0; i < jsonData.Count; i++)
        {
			WPShopJson js = new WPShopJson();
			js.price = int.Parse(jsonData[i]["Price"].ToString());
			js.shopTag = jsonData[i]["Tag"].ToString();
            // Keys are array indices; for example, the third entry gets key 2.
            ThemeList.Add(i, js);
        }
    }


}
