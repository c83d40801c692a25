// Stand-in for the WP8 platform billing, which the game reaches through OpenXliveTest: every purchase is answered unpaid.
using System;
using UnityEngine;

namespace Player
{
	static class Billing
	{
		/// <summary>Listens to the bridge's purchase requests, as the platform does once the bridge is made.</summary>
		public static void Listen(OpenXliveTest bridge)
		{
			bridge.BuyItemOXLButtonPressed += Unpaid;
		}

		/// <summary>Nothing is paid, so nothing is called back: only a test's own GetItemId stands for a paid answer.</summary>
		static void Unpaid(object sender, EventArgs e)
		{
			OpenXliveTest bridge = (OpenXliveTest)sender;
			Debug.Log("Billing: " + bridge.ItemId + " for " + bridge.UseName + ": not paid");
		}
	}
}
