/// <summary>
/// Declares shared game constants: the game states, a struct of three maximum values, and the kinds
/// of items, heroes, houses, super combos and score awards.
/// </summary>
public enum GameState
{
    Start,
    Running,
    End
}
/// <summary>
/// A default instance holds zero in all three fields.
/// </summary>
public struct StageInfo
{
    public int MaxScore;
    public int MaxHit;
    public int MaxStar;
}
/// <summary>
/// 道具类型
/// </summary>
public enum ItemType
{
    Health,
    Power,
    CDSpeed,
    Invincible,
    ManaShield
}

/// <summary>
/// 英雄类型
/// </summary>
public enum HeroEnum
{
    Huoqiangshou, 
    Lianjinshi,
    Monv,
    Jinglinggongshou,
    Renougongzhu,
    Shimozhaohuanshi,
    Geji,
    Maoniang,
    Jisi
}

public enum HouseType
{
    Monvzhijia,
    Diguoyaosai,
    Jinglingshuwu
}

public enum SuperComboType
{
    /// <summary>
    /// Null is the first member, so an unset SuperComboType reads as Null.
    /// </summary>
    Null,
    Shandian,
    Shijian,
    Shitupao
}
// 增益类型
public enum ScoreAward
{
    Gold,
    AttackMode2,
    AttackMode3,
    LifeWater,
    AttackWater,
    CDWater,
    Wudi,
    Hero,
    House,
    SuperCombo
}
