/*
 * Regenerates stamina on a three-minute timer while ParameterManager.physicalValue is below 50.
 * Each Update measures the time left until physicalTime; while that is not negative it formats a
 * countdown, and once it goes negative it grants one point and schedules the next deadline.
 * Deadlines are persisted through JsonManager as comma-separated date fields.
 */
using UnityEngine;
using System;

//体力管理
public class PhysicalValue : MonoBehaviour {

    public static DateTime time1;
    public static TimeSpan ts;
    public static string timespan;
    public static bool isTime;
    void Awake()
    {
        isTime = false;
    }
    void Update()
    {
        if (ParameterManager.physicalValue < 50)
        {
            ts = ParameterManager.physicalTime - time1;
            // TimeSpan parts share the span's sign, so TimeState is true only after the deadline
            // has passed.
            if (!TimeState())
            {
                time1 = DateTime.Now;
                // With 2 min 5 s left, this gives "2:5", because seconds are not zero-padded.
                timespan = ts.Minutes + ":" + ts.Seconds;
            }
            else
            {
                // isTime starts false in Awake, so a deadline that expired before this run
                // restarts the timer without granting a point.
                if (isTime)
                {
                    isTime = false;
                    ParameterManager.SetPhysicalValue(1);
                }
                StartTime();
            }
        }
    }
    public static void StartTime()
    {
        time1 = DateTime.Now;
        ParameterManager.physicalTime = time1.AddMinutes(3);
        isTime = true;
        // The deadline is stored as year, month, day, hour, minute and second joined by commas,
        // with no padding.
        SaveTime(ParameterManager.physicalTime);
    }

    public static bool TimeState()
    {
        if (ts.Hours >= 0 && ts.Minutes >= 0 && ts.Seconds >= 0)
        {
            return false;
        }
        else
            return true;
    }
    public static void SetDefault()
    {
        // DeleteKey stores an empty string, which HasKey treats as absent, so LoadTime then
        // returns the current time.
        JsonManager.DeleteKey("PhysicalTime");
        ParameterManager.physicalTime = System.DateTime.Now;
    }
    /// <summary>
    /// 存储数据
    /// </summary>
    /// <param name="save">所要存储的日期</param>
    public static string SaveTime(DateTime save)
    {
        string saveTime = "" + save.Year + "," + save.Month + "," + save.Day + "," + save.Hour + ","
            + save.Minute + "," + save.Second;
        JsonManager.SetString("PhysicalTime", saveTime);
        return saveTime;
    }

    public static void SaveTime(string save)
    {
        JsonManager.SetString("PhysicalTime", save);
        // Stores the string and then parses it back into physicalTime.
        ParameterManager.physicalTime = LoadTime();
    }

    /// <summary>
    /// 获取存储数据
    /// </summary>
    /// <returns>返回存储的日期，没有存储时返回当前时间</returns>
    public static DateTime LoadTime()
    {
        if (JsonManager.HasKey("PhysicalTime"))
        {
            // HasKey has already passed, so the fallback is not used here; a string with fewer
            // than six fields would throw on indexing.
            string get = JsonManager.GetString("PhysicalTime", "0,0,0,0,0,0");
            string[] getTimes = get.Split(',');

            int year = int.Parse(getTimes[0]);
            int month = int.Parse(getTimes[1]);
            int day = int.Parse(getTimes[2]);
            int hour = int.Parse(getTimes[3]);
            int minute = int.Parse(getTimes[4]);
            int second = int.Parse(getTimes[5]);
            return new DateTime(year, month, day, hour, minute, second);
        }
        else
            return System.DateTime.Now;
    }

}
