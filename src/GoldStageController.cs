/*
 * Runs a six-hour cooldown for the gold stage. StartTime stores now plus six hours in
 * ParameterManager.goldStageTime and persists it as comma-separated text, and LoadTime parses that
 * text back. FixedUpdate shows a lock message, the remaining time or an open message. ts and time1
 * are static, so TimeState reports on the difference from the last FixedUpdate.
 */
using UnityEngine;
using System;

public class GoldStageController : MonoBehaviour
{
    public UILabel timeLabel;

    public static DateTime time1;

    public static TimeSpan ts;
    string timespan;
    void FixedUpdate()
    {
        // time1 is refreshed only inside the countdown branch below, so ts uses the time from the
        // previous tick.
        ts = ParameterManager.goldStageTime - time1;
        // Locked while levelUnlocked is 0 and stageUnlocked is below 6, whatever the cooldown
        // says.
        if (ParameterManager.levelUnlocked == 0 && ParameterManager.stageUnlocked < 6)
        {
            timeLabel.text = "通过1-6解锁";
        }
        else if (TimeState() == false)
        {
            time1 = DateTime.Now;
            // No zero padding: 1 h 5 min 3 s shows as "1:5:3".
            timespan = "还差:" + ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds;
            timeLabel.text = timespan;
        }
        else
        {
            timeLabel.text = "可以进入";
        }
    }

    public static void StartTime()
    {
        time1 = DateTime.Now;
        ParameterManager.goldStageTime = time1.AddHours(6);
        SaveTime(ParameterManager.goldStageTime);
    }

    /// <summary>
    /// A TimeSpan's components share the span's sign, so this returns false until the span is
    /// negative by at least one second. At -0.5 s all components are 0, which still gives false; at
    /// -1 s Seconds is -1, which gives true.
    /// </summary>
    public static bool TimeState()
    {
        if (ts.Hours >= 0 && ts.Minutes >= 0 && ts.Seconds >= 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void SetDefault()
    {
        JsonManager.DeleteKey("GoldStageTime");
        ParameterManager.goldStageTime = DateTime.Now;
    }

    public static string SaveTime(DateTime save)
    {
        // Stored as Year,Month,Day,Hour,Minute,Second without padding; milliseconds are dropped.
        string timeStr = save.Year + "," + save.Month + "," + save.Day + "," + save.Hour + "," + save.Minute + "," + save.Second;
        JsonManager.SetString("GoldStageTime", timeStr);
        return timeStr;
    }

    /// <summary>
    /// Stores the text as given and then reparses it, so goldStageTime always matches the saved
    /// form.
    /// </summary>
    public static void SaveTime(string save)
    {
        JsonManager.SetString("GoldStageTime", save);
        ParameterManager.goldStageTime = LoadTime();
    }

    public static DateTime LoadTime()
    {
        if (JsonManager.HasKey("GoldStageTime"))
        {
            string str = JsonManager.GetString("GoldStageTime", "0,0,0,0,0,0");
            // Expects six integer fields in the order SaveTime writes them. Fewer fields throw
            // IndexOutOfRangeException, and non-numeric text throws FormatException.
            string[] _Strs = str.Split(',');
            int year = int.Parse(_Strs[0]);
            int month = int.Parse(_Strs[1]);
            int day = int.Parse(_Strs[2]);
            int hour = int.Parse(_Strs[3]);
            int minute = int.Parse(_Strs[4]);
            int second = int.Parse(_Strs[5]);

            return new DateTime(year, month, day, hour, minute, second);
        }
        else
        {
            return DateTime.Now;
        }
    }
}
