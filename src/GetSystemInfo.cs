/*
 * Returns the device's unique identifier from SystemInfo and logs it at error level first.
 */
using UnityEngine;

public class GetSystemInfo : MonoBehaviour {
    public static string GetDeviceUniqueIdentifier()
    {
        string re = SystemInfo.deviceUniqueIdentifier;
        Debug.LogError(re);
        return re;
    }
}
