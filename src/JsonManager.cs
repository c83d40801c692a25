using UnityEngine;
using LitJson;
using System.IO;

/// <summary>
/// 存储数据的类，存储数据为：key-value
/// </summary>
public class JsonManager
{
    //数据存储路径
    private static string path = Application.persistentDataPath + "/data.json";
    //数据加载
    private static string json = string.Empty;

    //JsonData对象声明
    private static JsonData _Data = new JsonData();
    /// <summary>
    /// 存储一条数据
    /// </summary>
    /// <param name="key">key 数据名称</param>
    /// <param name="value">value 数据值</param>
    public static void SetString(string key, string value)
    {
        Set(key, value);
    }
    public static void SetInt(string key, int value)
    {
        Set(key, value);
    }
    public static void SetFloat(string key, float value)
    {
        Set(key, value);
    }
    private static void Set(string key, object value)
    {
        // An unchanged value is skipped, so the text is not rebuilt.
        if (HasKey(key) && _Data["data"][key].ToString().Equals(value.ToString()))
        {
            return;
        }

        // The object is rebuilt from the text, so the text must already hold a "data" object.
        // JsonReader sets this up.
        _Data = JsonMapper.ToObject(json);
        // Every value is stored as a string. GetInt and GetFloat parse it back.
        _Data["data"][key] = value.ToString();

        json = _Data.ToJson();

    }
    /// <summary>
    /// 获取一个数据
    /// </summary>
    /// <param name="key">key 数据名称</param>
    /// <returns></returns>
    public static string GetString(string key)
    {
        // The key must exist. Use the overloads with a default value when it may not.
        return _Data["data"][key].ToString();
    }

    /// <summary>
    /// 获取一个数据
    /// </summary>
    /// <param name="key">key 数据名称</param>
    /// <param name="defaultValue">一个默认值，当数据不存在的时候，返回这个默认值</param>
    /// <returns></returns>
    public static string GetString(string key, string defaultValue)
    {
        // 判断数据是否存在
        if (HasKey(key))
        {
            return _Data["data"][key].ToString();
        }
        else
        {
            return defaultValue;
        }
    }
    public static int GetInt(string key)
    {
        return int.Parse(_Data["data"][key].ToString());
    }

    /// <summary>
    /// 获取一个数据
    /// </summary>
    /// <param name="key">key 数据名称</param>
    /// <param name="defaultValue">一个默认值，当数据不存在的时候，返回这个默认值</param>
    /// <returns></returns>
    public static int GetInt(string key, int defaultValue)
    {
        // 判断数据是否存在
        if (HasKey(key))
        {
            return int.Parse(_Data["data"][key].ToString());
        }
        else
        {
            return defaultValue;
        }
    }
    public static float GetFloat(string key)
    {
        return float.Parse(_Data["data"][key].ToString());
    }

    /// <summary>
    /// 获取一个数据
    /// </summary>
    /// <param name="key">key 数据名称</param>
    /// <param name="defaultValue">一个默认值，当数据不存在的时候，返回这个默认值</param>
    /// <returns></returns>
    public static float GetFloat(string key, float defaultValue)
    {
        // 判断数据是否存在
        if (HasKey(key))
        {
            return float.Parse(_Data["data"][key].ToString());
        }
        else
        {
            return defaultValue;
        }
    }
    /// <summary>
    /// 判断一个数据是否存在
    /// </summary>
    /// <param name="key">key 数据名称</param>
    /// <returns></returns>
    public static bool HasKey(string key)
    {
        // The key must be stored itself, not only appear inside another key or a value. A stored
        // empty string counts as absent.
        if (json.Contains(key) && _Data["data"].ContainsKey(key))
        {
            if (!GetString(key).Equals(string.Empty))
                return true;
            else
                return false;
        }
        else
        {
            return false;
        }
    }
    // 删除一个数据
    public static void DeleteKey(string key)
    {
        // Deleting stores an empty string. The key stays in the text, but HasKey reports false.
        Set(key, string.Empty);
    }
    // 删除所有数据
    public static void DeleteAll()
    {

        // The text, the data and the file are cleared. A later JsonReader call finds no file and
        // builds a fresh store.
        json = string.Empty;
        _Data = new JsonData();

        if (File.Exists(path))
        {
            File.Delete(path);
        }
        Debug.Log("删除完毕");
    }

    // 写入json
    public static void JsonWriter()
    {
        // 创建数据文件
        using (StreamWriter sw = File.CreateText(path))
        {
            sw.Write(json);
            Debug.Log("写入成功");
        }
    }

    //读取Json
    public static bool JsonReader()
    {
        #region 读取存储数据
        //文件是否存在
        bool fileis = File.Exists(path);
        // With no file, a store is created whose "data" object holds one empty placeholder entry,
        // and it is written at once. The return value tells whether a file already existed.
        if (!fileis)
        {

            _Data["data"] = new JsonData();
            _Data["data"]["data"] = string.Empty;

            json = _Data.ToJson();
            Debug.Log(_Data.ToJson());
            JsonWriter();

        }
        else  //如果文件存在，则将文件中的数据加载到json中
        {
            // Loads an existing file into both the text and the object.
            using (StreamReader sr = File.OpenText(path))
            {
                json = sr.ReadToEnd();

                _Data = JsonMapper.ToObject(json);

                Debug.Log(json);
            }
        }
        return fileis;
        #endregion
    }
}
