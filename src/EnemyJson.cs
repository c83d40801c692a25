using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// One row of the enemy table, keyed by enemy ID (40001 to 40030). ID - 40001 is the enemy's slot
/// in enemyUnlocked and in the book.
/// </summary>
public class EnemyJson {

	//敌人名称(预制体名，不带Enemy_前缀)
	public string enemyName;
	//敌人血量
	public int health;
	//敌人攻击力
	public int power;
	//敌人移动速度
	public float speed;
	//死亡掉落金币
	public int gold;
	//死亡得分
	public int score;
	//敌人类型，1只掉落魔法戒指
	public int enemyType;
	//敌人简介
	public string profile;

	public static readonly EnemyJson instance = new EnemyJson();

	public static EnemyJson GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Same language rule as the hero table: English reads the _ENG file.
	/// </summary>
	public Dictionary<int, EnemyJson> Load(){
		if (ParameterManager.language == GameInfo.Language.English)
		{
			return getEnemyJson(Resources.Load<TextAsset>("Json/EnemyJson_ENG").ToString());
		}
		else
		{
			return getEnemyJson(Resources.Load<TextAsset>("Json/EnemyJson").ToString());
		}
	}

	/// <summary>
	/// Reads the "enemyjson" array. Each row must carry every key, and a repeated ID makes Add
	/// throw.
	/// </summary>
	public Dictionary<int, EnemyJson> getEnemyJson(string json)
	{
		Dictionary<int,EnemyJson> enemydatas = new Dictionary<int, EnemyJson>();

		JsonData packageList = JsonMapper.ToObject (json);
		JsonData rd = packageList["enemyjson"];
		for (int i = 0; i < rd.Count; i++)
		{
			EnemyJson data = new EnemyJson();
			data.enemyName = rd[i]["Name"].ToString();
			data.health = int.Parse(rd[i]["Health"].ToString());
			data.power = int.Parse(rd[i]["Power"].ToString());
			data.speed = float.Parse(rd[i]["Speed"].ToString());
			data.gold = int.Parse(rd[i]["Gold"].ToString());
			data.score = int.Parse(rd[i]["Score"].ToString());
			data.enemyType = int.Parse(rd[i]["Type"].ToString());
			data.profile = rd[i]["Profile"].ToString();
			enemydatas.Add(int.Parse(rd[i]["ID"].ToString()), data);
		}
		return enemydatas;
	}
}
