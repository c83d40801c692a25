/*
 * Redeems a gift card code against a server and applies the matching reward locally. GetGift, a
 * coroutine on the shared instance, checks the code and login state, posts the username and code
 * as a form, and polls once a second until the request finishes or times out. It then parses the
 * JSON reply, and on success stores the reply's typeId in a field that GiftType reads to grant
 * gold and items through ParameterManager. The isLoad flag blocks overlapping requests and is
 * cleared on every exit after it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class GiftCard  {
	private int ret;
	private string msg = string.Empty;
	private string type = string.Empty;

	private int overTime;
	/// <summary>
	/// True while a request is in flight; a second GetGift started meanwhile ends at once without
	/// any warning.
	/// </summary>
	private bool isLoad = false;
	public static GiftCard instance;
	private static Dictionary<string, int> eg;

	/// <summary>
	/// Creates the shared instance lazily on first call, with no locking.
	/// </summary>
	public static GiftCard GetInstance() {
		if (instance == null) {
			instance = new GiftCard();
		}
		
		return instance;
	}

	/// <summary>
	/// Must be run as a coroutine; s is the card code the user typed.
	/// </summary>
	public IEnumerator GetGift(string s)
	{
		if (s.Equals (string.Empty)) {
			FloatingWindowManager.GetInistance().SpawnWarnning("不能为空");
			yield break;
		}

		if (RegistLogin.GetInstance ().QueryTourist ()) {
			FloatingWindowManager.GetInistance().SpawnWarnning("请先登陆");
			yield break;
		}

		if (isLoad) {
			yield break;
		}
		
		isLoad =true;
		overTime = 0;

		FloatingWindowManager.GetInistance ().OpenWwwLoad ();
		
		WWWForm form = new WWWForm ();
		form.AddField ("username", ParameterManager.userName);
		form.AddField ("giftId", s);
		
		WWW www = new WWW (ParameterManager.url + "giftcard/giftid", form);
		
		Debug.Log ("正在连接服务器");
		
		while (!www.isDone)
		{
			// overTime rises after each one-second wait, so a request still unfinished after the
			// eighth wait (overTime 8 > 7) is abandoned.
			yield return new WaitForSeconds(1f);
			
			overTime++;
			
			if(overTime >7)
			{
				FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
				
				FloatingWindowManager.GetInistance().CloseWwwLoad();
				
				www.Dispose();
				
				isLoad =false;
				yield break;
			}
		}
		
		if (www.error != null) {
			FloatingWindowManager.GetInistance ().SpawnWarnning ("服务器连接失败，请检查网络");
			
			FloatingWindowManager.GetInistance ().CloseWwwLoad ();
			
			www.Dispose();
			
			isLoad = false;
			yield break;
		}
		
		// The finally closes the loading window, disposes the request and clears isLoad even if
		// parsing throws, for example when "ret" is missing or not numeric.
		try {
			Debug.Log ("账号服务器连接成功");
			Debug.Log (www.text);
		
			JsonData jd = JsonMapper.ToObject (www.text);
		
			ret = int.Parse (jd ["ret"].ToString ());
			msg = jd ["msg"].ToString();
		
			Debug.Log (ret + msg);
		
			// Only ret 0 grants anything; other values outside 0 to 3 show no message.
			switch (ret) {
			// giftcard/giftid
			case 0:
				if(jd ["data"] != null)
				{
					type = jd ["data"]["typeId"].ToString();
					Debug.Log(type);
					GiftType();
				}
				FloatingWindowManager.GetInistance ().SpawnWarnning ("领取功能");
				break;
			case 1:
				FloatingWindowManager.GetInistance ().SpawnWarnning ("输入的卡号不对");
				break;
			case 2:
				FloatingWindowManager.GetInistance ().SpawnWarnning ("该卡号已经使用过");
				break;
			case 3:
				FloatingWindowManager.GetInistance ().SpawnWarnning ("领取失败,此类型已经领过了");
				break;
			}
		} finally {
			FloatingWindowManager.GetInistance ().CloseWwwLoad ();
			
			www.Dispose();
			
			isLoad =false;
		}
	}

	/// <summary>
	/// Unknown type ids grant nothing. For example, LB04 calls SetGold with 10000 and adds 3 to
	/// item slots 3 and 4.
	/// </summary>
	void GiftType()
	{
		switch (type) {
		case "LB01":
			ParameterManager.SetGold(5000);
			ParameterManager.itemdatas[0].Add(2);
			ParameterManager.itemdatas[1].Add(1);
			break;
		case "LB02":
			ParameterManager.SetGold(10000);
			// Adds to every slot from 0 up to itemCount minus one.
			for(int i=0;i<ParameterManager.itemCount;i++)
			{
				ParameterManager.itemdatas[i].Add(1);
			}
			break;
		case "LB03":
			for(int i=0;i<ParameterManager.itemCount;i++)
			{
				ParameterManager.itemdatas[i].Add(1);
			}
			break;
		case "LB04":
			ParameterManager.SetGold(10000);
			ParameterManager.itemdatas[3].Add(3);
			ParameterManager.itemdatas[4].Add(3);
			break;
		case "LB05":
			ParameterManager.SetGold(10000);
			ParameterManager.itemdatas[0].Add(5);
			ParameterManager.itemdatas[2].Add(5);
			break;
		case "LB06":
			ParameterManager.SetGold(10000);
			for(int i=0;i<ParameterManager.itemCount;i++)
			{
				ParameterManager.itemdatas[i].Add(5);
			}
			break;
		}
	}

}
