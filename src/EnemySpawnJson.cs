using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// One row of a wave table: which prefab comes, from when to when, how often and how many at a
/// time. The tables are keyed "level-stage": "1-1" to "3-12" for the story stages (1-based),
/// "0-0" for endless, "Endless-" plus type and number for the endless waves, and "Teach-Teach".
/// </summary>
public class EnemySpawnJson {

	//出怪名称(预制体名)，或Level_Time(关卡时长)、Magic_Stone(技能点)、Enemy_Mark(进度标记)、*Endless*(无尽出怪器)
	public string enemyName;
	//开始时间
	public float enemyStartTime;
	//结束时间
	public float enemyEndTime;
	//出怪间隔，0为只在开始时间出一次
	public float enemyInterval;
	//每次出怪数量
	public int enemyNum;

	public static readonly EnemySpawnJson instance = new EnemySpawnJson();

	public static EnemySpawnJson GetInstance()
	{
		return instance;
	}

	public Dictionary<int, EnemySpawnJson> getSpawnJson(int level, int stage)
	{
		return getSpawnJson(level.ToString(), stage.ToString());
	}

	/// <summary>
	/// Reads the table's rows in order, keyed by their place in the table.
	/// </summary>
	public Dictionary<int, EnemySpawnJson> getSpawnJson(string level, string stage)
	{
		Dictionary<int, EnemySpawnJson> spawndatas = new Dictionary<int, EnemySpawnJson>();

		JsonData packageList = JsonMapper.ToObject(Resources.Load<TextAsset>("Json/EnemySpawnJson").ToString());
		JsonData rd = packageList[level + "-" + stage];
		for (int i = 0; i < rd.Count; i++)
		{
			EnemySpawnJson data = new EnemySpawnJson();
			data.enemyName = rd[i]["Name"].ToString();
			data.enemyStartTime = float.Parse(rd[i]["Start"].ToString());
			data.enemyEndTime = float.Parse(rd[i]["End"].ToString());
			data.enemyInterval = float.Parse(rd[i]["Interval"].ToString());
			data.enemyNum = int.Parse(rd[i]["Num"].ToString());
			spawndatas.Add(i, data);
		}
		return spawndatas;
	}
}
