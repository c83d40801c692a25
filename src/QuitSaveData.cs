/*
 * Writes JsonManager's in-memory data to disk when the application pauses or quits, so values set
 * since the last write are kept.
 */
using UnityEngine;

//存储程序数据
public class QuitSaveData : MonoBehaviour {

	void OnApplicationPause()
    {
        JsonManager.JsonWriter();
        Debug.Log("QuitSave");
    }
    void OnApplicationQuit()
    {
        JsonManager.JsonWriter();
        Debug.Log("QuitSave");
    }
}
