/*
 * Keeps one reachable instance holding a level type string; setType also prints the value, resType
 * clears it to null, and isFirst is true only while the stored Helper value is 0.
 */
using System;
using UnityEngine;
/// <summary>
/// 跨关卡  自定义关卡管理
/// </summary>
public class CustomCount:MonoBehaviour{
    
    private string type;

    public static CustomCount instance;
    public bool isloadfinish;
    
    void  Awake () {
        instance = this;
    }

    public bool isFirst()
    {
        if (JsonManager.GetInt("Helper") != 0)
            return false;
        else
            return true;
    }

    public void setType(string _Type)
    {
        type = _Type;
        print(type);
    }

    public String getType()
    {
        return type;
    }
    public void resType()
    {
        setType(null);
    }
}
