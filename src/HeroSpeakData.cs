using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class HeroSpeakData
{
    /// <summary>
    /// id号
    /// </summary>
    public int speakID;
    /// <summary>
    /// 内容
    /// </summary>
    public string speakStr;
    /// <summary>
    /// 权重
    /// </summary>
    public int speakWeight;

    public Dictionary<int, HeroSpeakData> herodatas;
    public HeroSpeakData()//构造方法
    {
    }
    /// <summary>
    /// This is a shared single instance, but the constructor stays public and getHeroSpeakJson creates
    /// further instances, one for each entry.
    /// </summary>
    public static readonly HeroSpeakData instance = new HeroSpeakData();
    public static HeroSpeakData GetInstance()
    {
        return HeroSpeakData.instance;
    }

    public Dictionary<int, HeroSpeakData> Load()
    {
        //读取json内容
        herodatas = this.getHeroSpeakJson(Resources.Load<TextAsset>("Json/HeroSpeak").ToString());
        return herodatas;
    }
    /// <summary>
    /// 读取Json方法
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    public Dictionary<int, HeroSpeakData> getHeroSpeakJson(string json)
    {
        Dictionary<int, HeroSpeakData> heroDatas = new Dictionary<int, HeroSpeakData>();

        JsonData jsonResult = JsonMapper.ToObject(json);
        // The JSON must have a "Speak" array whose entries hold "ID", "String" and "Weight". ID
        // and Weight must parse as ints.
        JsonData jd = jsonResult["Speak"];

        for (int i = 0; i < jd.Count; i++)
        {
            HeroSpeakData herodata = new HeroSpeakData();
            herodata.speakID = int.Parse(jd[i]["ID"].ToString());
            herodata.speakStr = jd[i]["String"].ToString();
            herodata.speakWeight = int.Parse(jd[i]["Weight"].ToString());


            // Dictionary.Add throws when an ID appears twice, so IDs in the JSON must be unique.
            heroDatas.Add(herodata.speakID, herodata);
        }
        return heroDatas;
    }

}
