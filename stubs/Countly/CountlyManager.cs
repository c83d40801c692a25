// Stand-in for the Countly analytics plug-in: nothing is sent; the remote switches come from environment variables.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The analytics component. Events, logs and revenue go nowhere. The switches the server would
/// give are read from the environment, "1" (on) when unset:
///   COUNTLY_GAME_ONOFF_&lt;KEY&gt; (e.g. COUNTLY_GAME_ONOFF_ALL, COUNTLY_GAME_ONOFF_CONVERT),
///   else COUNTLY_GAME_ONOFF, for GetGameOnOff(key);
///   COUNTLY_SHOP_STATE for GetShopState; COUNTLY_AD_STATE for GetAdState.
/// The game takes exactly "1" as on and anything else as off.
/// </summary>
public class CountlyManager : MonoBehaviour
{
	public const string On = "1";

	public string appHost = "";
	public string appKey = "";

	public static void Emit(string key, long count)
	{
	}

	public static void Emit(string key, long count, double sum)
	{
	}

	public static void Emit(string key, long count, double sum, Dictionary<string, string> segmentation)
	{
	}

	public static void SendLogMessage(string tag, string message, string detail)
	{
	}

	public static void SendRevenue(float amount)
	{
	}

	public static string GetGameOnOff(string key)
	{
		string value = null;
		if (!string.IsNullOrEmpty(key))
			value = Setting("COUNTLY_GAME_ONOFF_" + key.ToUpperInvariant());
		return value ?? Setting("COUNTLY_GAME_ONOFF") ?? On;
	}

	public static string GetShopState()
	{
		return Setting("COUNTLY_SHOP_STATE") ?? On;
	}

	public static string GetAdState()
	{
		return Setting("COUNTLY_AD_STATE") ?? On;
	}

	// The variable's value, or null when it is unset or empty.
	static string Setting(string name)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? null : value;
	}
}
