/*
 * Keeps a player's save in step between local game state and a server, using Unity's WWW for
 * account registration, login, save upload and a purchase-result query. Each request is a
 * coroutine with the same shape. It checks reachability, uses isLoad so only one request runs at a
 * time, and polls the WWW once per second until it finishes or a timeout count is passed. It then
 * reads the reply's "ret" code and "msg" through Decode. Outgoing saves are built by UserData,
 * which turns ParameterManager, GameInfoManager, AchievementSystem and HelperManager state into
 * comma-joined strings inside a nested LitJson object. On login of an existing user, DeCodeAll
 * parses those strings back into the same stores.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;
/// <summary>
/// RegistLogin类是处理注册、登陆的具体逻辑的类，使用单例模式，function-2.1
/// </summary>
public class RegistLogin
{
	//进度条
	private Hashtable table;
	
	//服务器返回消息内容
	private int ret;
	/// <summary>
	/// Set by Decode from the reply's "msg"; after a successful upload this text is stored as the
	/// save time.
	/// </summary>
	private string msg=string.Empty;
	/// <summary>
	/// Text of data.user.isNewUser from the login reply; "0" makes WWWLogin keep local data instead
	/// of calling DeCodeAll.
	/// </summary>
	private string newPlayer=string.Empty;
	
	//临时变量
	private int i;
	/// <summary>
	/// The class-level i is the loop index in most encode/decode helpers below, so those helpers
	/// share one counter.
	/// </summary>
	private int j;

	private bool isLoad;			//当前是否正在向服务器发送数据，用来防止重复点击
	/// <summary>
	/// Counts one-second polls of the current WWW; with the check "overTime&gt;7" the eighth poll
	/// aborts, so a request gets about 8 seconds (about 31 for the purchase query, which checks
	/// against 30).
	/// </summary>
	private int overTime;
	
	//账号输入正确性检验
	private Regex regex=new Regex("^[A-Za-z0-9]\\w{5,11}$");
	
	//上传信息
	private	string levelUnlocked;
	/// <summary>
	/// This and the following string fields are refilled by UserData on every call and only serve
	/// to build the upload JSON.
	/// </summary>
	private	string stageUnlocked;
	private	string stageInfo;
	private	string gold;
	private	string ring;
	private	string heroLevel;
	private	string heroMode;
	private	string heroUnlock;
	private	string houseLevel;
	private	string houseUnlock;
	private	string superComboUnlocked;
	private	string petUnlocked;
	private	string levelScore;
	private	string heroScore;
	private	string enemyScore;
	private	string levelhighscore;
	private	string endlesshighscore;
	private	string manga;
	private	string teachstate;
	private	string guardstone;
    private string enemyUnlock;
    private string goldStageTime;	//金币关卡的免费次数
    private string physicalValue; //玩家的体力
    private string physicalTime;	//玩家上次更新体力的时间
	private string itemNum; 		//道具数量
	
	#region 单例部分	
	//单例模式全局访问点
	public static RegistLogin instance;

	void Start()
	{
		isLoad=false;
	}	
	
	/// <summary>
	/// Creates the shared instance lazily on first call, so isLoad and the reply fields are shared
	/// by every caller that goes through here.
	/// </summary>
	public static RegistLogin GetInstance()
	{
		if(instance==null)
		{
			instance=new RegistLogin();
		}
		return instance;
	}
	#endregion
	
	//保存账号,用于免登陆功能;密码不存盘,旧存档里的密码同时清除
	public void SaveUser(string user, string password)
	{	
		// The password argument is not stored; JsonWriter runs last so the new username and the
		// removed key reach disk together.
		ParameterManager.userName=user;
		JsonManager.SetString("username",user);
		JsonManager.DeleteKey("password");
		JsonManager.JsonWriter();
	}
	
	//得到保存的账号密码,用于免登陆功能
	public void LoadUser()
	{
		// Falls back to an empty string when no username was saved.
		ParameterManager.userName=JsonManager.GetString("username",string.Empty);
	}
	
	//查询是否有存档用于免登陆
	public bool QueryUser()
	{
		// True as soon as the key exists, whatever its stored value.
		return JsonManager.HasKey("username");
	}
	
	//查询是一个游客 
	public bool QueryTourist()
	{
		// The name "temp" marks a guest session; WWWGetBuyInfo uses this to key guest purchases by
		// device.
		if(ParameterManager.userName.Equals("temp"))
		{
			return true;
		}
		return false;
	}
	
	//删除账号密码数据
	public void DelectUser()
	{
		// Unlike SaveUser, no JsonWriter call follows these deletions here.
		JsonManager.DeleteKey("username");
		JsonManager.DeleteKey("password");
	}
	
	//上传数据到服务器
	public IEnumerator UpLoad(bool isShow)
	{
		// isShow only controls the warning pop-ups; the loading window opens and closes whatever
		// its value. When isLoad is already true the coroutine ends without doing anything.
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			SpawnWarnning("服务器连接失败，请检查网络",isShow);
		}
		else if(QueryTourist())
		{
			SpawnWarnning("请先登陆",isShow);
		}
		else if(!isLoad)
		{
			isLoad=true;
			FloatingWindowManager.GetInistance().OpenWwwLoad();   //正在连接服务器的提示框
			// The save string is built only after this wait, so it holds state as of two seconds
			// after the call.
			yield return new WaitForSeconds(2);					//增加用户等待时间
			string s=UserData();
			Debug.Log(s);
			
			WWWForm form=new WWWForm();
			form.AddField("username",ParameterManager.userName);	//向服务器发送的账号
			form.AddField("saveData",s);
			// Posts the username and the JSON from UserData to the savedata endpoint.
			WWW www = new WWW (ParameterManager.url+"users/savedata",form);
			overTime=0;
			// Each pass waits one second before checking overTime, so the timeout is counted in
			// whole seconds.
			while(!www.isDone)										//如果服务器没有返回消息的话一直在这个循环
			{			
				Debug.Log("正在连接服务器");
				yield return new WaitForSeconds(1);
				overTime++;
				if(overTime>7)										//连接超时
				{
					SpawnWarnning("服务器连接失败，请检查网络",isShow);
					FloatingWindowManager.GetInistance().CloseWwwLoad();
					www.Dispose();
					isLoad=false;
					yield break;
				}
			}
			// Error path cleans up the same way as the timeout path: close the loader, dispose,
			// clear isLoad.
			if(www.error!=null)								//连接错误或者其他未知错误
			{
				SpawnWarnning("服务器连接失败，请检查网络",isShow);
				FloatingWindowManager.GetInistance().CloseWwwLoad();
				www.Dispose();
				isLoad=false;
				yield break;
			}
			else
			{
				// The finally block closes the loader and clears isLoad even if Decode throws on a
				// malformed reply, so later requests are not blocked.
				try
				{
					Debug.Log("连接成功");
					Debug.Log(www.text);							//服务器返回的消息，json解析前的
					Decode(www);										//服务器返回的json解析
					if(ret==0)											//服务器返回信息，成功
					{
						if(isShow)
							FloatingWindowManager.GetInistance().SpawnWarnning("上传成功");					//弹出对话框告诉玩家操作完成
						ParameterManager.saveDataTime=msg;								//保存上传的时间，用于每次登陆时与服务器的时间对比是否使用上传的数据	
						JsonManager.SetString("savedatatime",ParameterManager.saveDataTime);
					}
					// Writes the JSON store even when ret is not 0; in that case nothing in it
					// changed here.
					JsonManager.JsonWriter();											//存储到磁盘
				}
				finally
				{
					www.Dispose();										//释放www
					FloatingWindowManager.GetInistance().CloseWwwLoad();
					isLoad=false;											//正上发送完成防止重复点击
				}
			}
		}
	}

	//登陆
	public IEnumerator WWWLogin(string user,string password,MainManager main)
	{
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
		}
		else if(!AccountCheck(user, password))					//正确性检查
		{
		}
		else if(!isLoad)
		{
			isLoad=true;
			FloatingWindowManager.GetInistance().OpenWwwLoad();
			WWWForm form=new WWWForm();							//生成发向服务器的数据
			form.AddField("username",user);
			form.AddField("password",password);
			WWW www = new WWW (ParameterManager.url+"users/login",form);
			overTime=0;
			
			while(!www.isDone)
			{			
				Debug.Log("正在连接服务器");
				yield return new WaitForSeconds(1);
				overTime++;
				if(overTime>7)										//连接超时
				{
					FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
					FloatingWindowManager.GetInistance().CloseWwwLoad();
					www.Dispose();
					isLoad=false;
					yield break;
				}
			}
			if(www.error!=null)								//连接错误
			{
				FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
				FloatingWindowManager.GetInistance().CloseWwwLoad();
				www.Dispose();
				isLoad=false;
				yield break;
			}
			else
			{
				try
				{
					Debug.Log("连接成功");
					Debug.Log(www.text);
					Decode(www);										//服务器返回数据
					if(ret==0)												//成功
					{
						// Only a reply with ret 0 stores the username for auto-login.
						SaveUser(user,password);
					
						FloatingWindowManager.GetInistance().SpawnWarnning("登陆成功");						//成功弹出对话框
					
							// The reply is parsed a second time here because Decode keeps only ret
							// and msg. For a returning user, DeCodeAll overwrites local progress
							// with the server copy.
							LitJson.JsonData ld=LitJson.JsonMapper.ToObject(www.text);
							newPlayer=ld["data"]["user"]["isNewUser"].ToString();	//服务器返回的是否为新用户
							if(newPlayer.Equals("0"))						//新用户
							{
								Debug.Log("新用户");
							}
							else												//不是新用户，解析服务器上的存档
							{
								Debug.Log("不是新用户");
								 DeCodeAll(www);								//把服务器返回来的具体数据解析出来
						}
						// This wait is inside the try, so the loader stays open and isLoad stays
						// true until after LoginSuccess. The finally block runs when the coroutine
						// resumes past the end.
						yield return new WaitForSeconds(2);					//增加用户等待时间
						JsonManager.JsonWriter();
						main.LoginSuccess();								//跳转到其他界面
					}
					else
					{
						// Codes other than 0, 1 and 2 show no message.
						if(ret==1)																//密码
						{
							FloatingWindowManager.GetInistance().SpawnWarnning("用户名密码不正确");						
						}
						else if(ret==2)															//账号不存在
						{
							FloatingWindowManager.GetInistance().SpawnWarnning("用户名不存在");
						}
					}
				}
				finally
				{
					www.Dispose();
					FloatingWindowManager.GetInistance().CloseWwwLoad();
					isLoad=false;
				}
			}
		}
	}
	
	//注册
	public IEnumerator WWWRegister(string user,string password,MainManager main)
	{
		// Same flow as WWWLogin, but the request also carries the current local state as
		// defaultData. It posts to the bare "users" endpoint.
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
		}
		else if(!AccountCheck(user, password))					//正确性检验
		{
		}
		else if(!isLoad)
		{
			isLoad=true;
			FloatingWindowManager.GetInistance().OpenWwwLoad();
			
			string s=UserData();
			Debug.Log(s);
			WWWForm form=new WWWForm();							//生成发向服务器的请求
			form.AddField("username",user);
			form.AddField("password",password);
			form.AddField("defaultData",s);
			WWW www = new WWW (ParameterManager.url+"users",form);
			overTime=0;
			while(!www.isDone)										//根据判断服务器的返回的情况
			{			
				Debug.Log("正在连接服务器");
				yield return new WaitForSeconds(1);
				overTime++;
				if(overTime>7)										//连接超时
				{
					FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
					FloatingWindowManager.GetInistance().CloseWwwLoad();
					www.Dispose();
					isLoad=false;
					yield break;
				}
			}
			if(www.error!=null)								//连接错误
			{
				FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
				FloatingWindowManager.GetInistance().CloseWwwLoad();
				www.Dispose();
				isLoad=false;
				yield break;
			}
			else
			{
				try
				{
					Debug.Log("连接成功");
					Debug.Log(www.text);
					Decode(www);										//解析Json
					if(ret==0)											//注册成功
					{
						// LoginSuccess is called before the username is saved. Any non-zero ret is
						// reported as an existing user.
						main.LoginSuccess();
						SaveUser(user,password);
						CountlyManager.Emit("注册",1,0,null);
						FloatingWindowManager.GetInistance().SpawnWarnning("注册成功");		//成功弹出对话框
					}
					else
					{
						FloatingWindowManager.GetInistance().SpawnWarnning("注册失败，用户已经存在");						//注册失败弹出对话框
					}
				}
				finally
				{
					FloatingWindowManager.GetInistance().CloseWwwLoad();
					www.Dispose();
					isLoad=false;
				}
			}
		}
	}
	
	/// <summary>
	/// Callback given the name of the purchased item when the server reports success.
	/// </summary>
	public delegate void BuyReturnDelegate(string item_name);
	
	//获取购买状态
	public IEnumerator WWWGetBuyInfo(float wait_time,BuyReturnDelegate buyReturn)
	{
		// The loader is shown for the whole wait_time delay before the reachability check. The
		// timeout here is 30 polls instead of 7.
		FloatingWindowManager.GetInistance().OpenWwwLoad();
		yield return new WaitForSeconds(wait_time);
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
			FloatingWindowManager.GetInistance().CloseWwwLoad();
		}
		else if(!isLoad)
		{
			isLoad=true;
			WWWForm form=new WWWForm();							//生成发向服务器的数据
			
			if(!QueryTourist())
			{
			  	form.AddField("username",ParameterManager.userName);	//向服务器发送的账号
				Debug.Log("  +++++++  "+ParameterManager.userName);
			}
			else
			{
				// Guests send "temp" joined with the device identifier, e.g. "temp"+"abc123" gives
				// "tempabc123", so each device gets its own purchase record.
				form.AddField("username",ParameterManager.userName+ParameterManager.deviceUniqueIdentifier);
				Debug.Log("  +++++++  "+ParameterManager.userName+ParameterManager.deviceUniqueIdentifier);
			}
			WWW www = new WWW (ParameterManager.url+"hgirl/gfind/getpayres",form);
			overTime=0;
			while(!www.isDone)										//如果服务器没有返回消息的话一直在这个循环
			{			
				Debug.Log("正在连接服务器");
				yield return new WaitForSeconds(1);
				overTime++;
				if(overTime>30)										//连接超时
				{
					FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
					FloatingWindowManager.GetInistance().CloseWwwLoad();
					www.Dispose();
					isLoad=false;
					yield break;
				}
			}
			if(www.error!=null)								//连接错误或者其他未知错误
			{
				FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
				FloatingWindowManager.GetInistance().CloseWwwLoad();
				www.Dispose();
				isLoad=false;
				yield break;
			}
			else
			{
				// Unlike the other requests, this branch has no try/finally around Decode.
				Debug.Log("连接成功");
				Debug.Log("biao = "+www.text);							//服务器返回的消息，json解析前的
				Decode(www);										//服务器返回的json解析
				if(ret==0)											//服务器返回信息，成功
				{
					FloatingWindowManager.GetInistance().CloseWwwLoad();
					if(buyReturn!=null)
					{
						// On ret 0 the callback always receives the fixed name "LB01".
						buyReturn ("LB01");
					}
				}
				else
				{
					FloatingWindowManager.GetInistance().CloseWwwLoad();
				}
				www.Dispose();										//释放www
				isLoad=false;										//正上发送完成防止重复点击
			}
		}
	}
	
	//账号密码正确性验证
	private bool AccountCheck(string u,string p)
	{
		// Checks run in order (username empty, username pattern, password empty, password
		// pattern). Only the first failure is shown. Both fields use the same regex: a first
		// character that is a letter or digit, then 5 to 11 word characters, which in .NET also
		// includes underscore. So "a_bcde" (6 characters) passes and "abcde" (5) fails.
		if(u==null||u.Equals(string.Empty))						//检测账号
		{		
			FloatingWindowManager.GetInistance().SpawnWarnning("账号不能为空");
			return false;
		}
		else if(!regex.IsMatch(u))
		{
			FloatingWindowManager.GetInistance().SpawnWarnning("账号长度在6~12之间，只能使用大写字母、小写字母和数字");
			return false;
		}
		else if(p==null||p.Equals(string.Empty))				//检测密码
		{
			FloatingWindowManager.GetInistance().SpawnWarnning("密码不能为空");
			return false;
		}	
		else if(!regex.IsMatch(p))
		{
			FloatingWindowManager.GetInistance().SpawnWarnning("密码长度在6~12之间，只能使用大写字母、小写字母和数字");
			return false;
		}
		else
		{
			return true;
		}
	}
	
	//本地数据打包成Json
	private string UserData()
	{
		//本地数据进行字符串化
		levelUnlocked=IntEncode(ParameterManager.levelUnlocked);
		stageUnlocked=IntEncode(ParameterManager.stageUnlocked);
		stageInfo=ArrayEncode(GameInfoManager.GetInstance().GetAllStageInfo());	
		enemyUnlock=ArrayEncode(ParameterManager.enemyUnlocked);
		
		goldStageTime=GoldStageController.SaveTime(ParameterManager.goldStageTime);
		physicalValue=IntEncode(ParameterManager.physicalValue);
		physicalTime=PhysicalValue.SaveTime(ParameterManager.physicalTime);
		levelhighscore=IntEncode(ParameterManager.levelHighScore);
		endlesshighscore=IntEncode(ParameterManager.endlessHighScore);
		gold=IntEncode(ParameterManager.gold);
		ring=IntEncode(ParameterManager.ring);
		guardstone=IntEncode(ParameterManager.isGuardStone);		
		itemNum=ArrayEncode(ParameterManager.itemdatas);
		
		heroLevel=ArrayEncode(ParameterManager.heroAttribute);
		heroMode=ArrayEncode(ParameterManager.heroMessage);
		heroUnlock=ArrayEncode(ParameterManager.roleUnlocked)+","+ArrayEncode(ParameterManager.unlocked);

		houseLevel=ArrayEncode(ParameterManager.houseAttribute);
		houseUnlock=ArrayEncode(ParameterManager.houseUnlocked);
		superComboUnlocked=ArrayEncode(ParameterManager.superComboUnlocked);
		petUnlocked=ArrayEncode(ParameterManager.petUnlocked);
		levelScore=ArrayEncode(AchievementSystem.levelValue)+","+ArrayEncode(AchievementSystem.levelGet);
		heroScore=ArrayEncode(AchievementSystem.heroValue)+","+ArrayEncode(AchievementSystem.heroGet);
		enemyScore=ArrayEncode(AchievementSystem.enemyValue)+","+ArrayEncode(AchievementSystem.enemyGet);
		manga=IntEncode(HelperManager.manga);
		teachstate=IntEncode((int)HelperManager.state);
		
		
		//打包
		LitJson.JsonData jd=new LitJson.JsonData();
				
		// Layout: data.user (currency, unlock progress, stage info, stamina, items),
		// data.highscore, data.achievement, data.hero and data.teach. DeCodeAll reads the high
		// scores from data.leaderboards instead.
		jd["data"]=new LitJson.JsonData();
		jd["data"]["user"]=new LitJson.JsonData();
		jd["data"]["user"]["gold"]=gold;
		jd["data"]["user"]["ring"]=ring;
		jd["data"]["user"]["guardstone"]=guardstone;
		jd["data"]["user"]["stageInfo"]=stageInfo;
		// Every uploaded save is marked with isNewUser "1".
		jd["data"]["user"]["isNewUser"]="1";
		jd["data"]["user"]["levelUnlocked"]=levelUnlocked;
		jd["data"]["user"]["stageUnlocked"]=stageUnlocked;
		jd["data"]["user"]["enemyUnlock"]=enemyUnlock;	
		jd["data"]["user"]["goldStageTime"]=goldStageTime;	
		jd["data"]["user"]["physicalValue"]=physicalValue;	
		jd["data"]["user"]["physicalTime"]=physicalTime;	
		jd["data"]["user"]["itemNum"]=itemNum;	

		jd["data"]["highscore"]=new LitJson.JsonData();
		jd["data"]["highscore"]["levelhighscore"]=levelhighscore;
		jd["data"]["highscore"]["endlesshighscore"]=endlesshighscore;
		
		jd["data"]["achievement"]=new LitJson.JsonData();
		jd["data"]["achievement"]["levelScore"]=levelScore;
		jd["data"]["achievement"]["heroScore"]=heroScore;
		jd["data"]["achievement"]["enemyScore"]=enemyScore;
		

		
		jd["data"]["hero"]=new LitJson.JsonData();
		jd["data"]["hero"]["heroLevel"]=heroLevel;
		jd["data"]["hero"]["heroMode"]=heroMode;
		jd["data"]["hero"]["heroUnlock"]=heroUnlock;
		jd["data"]["hero"]["houseLevel"]=houseLevel;
		jd["data"]["hero"]["houseUnlock"]=houseUnlock;
		jd["data"]["hero"]["superComboUnlocked"]=superComboUnlocked;
		jd["data"]["hero"]["petUnlocked"]=petUnlocked;
		
		jd["data"]["teach"]=new LitJson.JsonData();
		jd["data"]["teach"]["manga"]=manga;
		jd["data"]["teach"]["teachstate"]=teachstate;

		return jd.ToJson();
	}
	
	//int数组的序列化
	private string ArrayEncode(int[] list)
	{
		// Joins the ints with commas and no trailing comma, e.g. [3,0,5] gives "3,0,5". An empty
		// array gives an empty string.
		string s=string.Empty;
		for(int i=0;i<list.Length;i++)
		{
			s+=list[i].ToString();
			if(i!=list.Length-1)
				s+=",";
		}
		Debug.Log(s);
		return s;
	}
	
	//stageInfo的序列化
	private string ArrayEncode(StageInfo[,] stageMap)
	{
		// Builds three lists of LevelCount*StageCount entries, level by level, and emits all
		// scores, then all hits, then all stars. With 2 levels and 3 stages that is 6 scores, 6
		// hits, 6 stars, and StageDecode reads them back at index, index+l and index+2l.
		ArrayList listScore=new ArrayList();
		ArrayList listHit=new ArrayList();
		ArrayList listStar=new ArrayList();
		for(i=0;i<ParameterManager.LevelCount;i++)
		{
			for(int j=0;j<ParameterManager.StageCount;j++)
			{
				listScore.Add(stageMap[i,j].MaxScore);
				listHit.Add(stageMap[i,j].MaxHit);
				listStar.Add(stageMap[i,j].MaxStar);
			}
		}
		return ArrayEncode(listScore)+","+ArrayEncode(listHit)+","+ArrayEncode(listStar);
	}
	
	//hero实例等级序列化
	private string ArrayEncode(HeroAttribute[] a)
	{
		// Only each hero's lv is sent; HeroLevelDecode sets lv back and calls Init to rebuild the
		// rest.
		ArrayList list=new ArrayList();
		for(i=0;i<a.Length;i++)
		{
			list.Add(a[i].lv);
		}
		return ArrayEncode(list);
	}

	//itemdatas实例的序列化
	private string ArrayEncode(ItemData[] a)
	{
		ArrayList list=new ArrayList();
		for(i=0;i<a.Length;i++)
		{
			list.Add(a[i].itemNum);
		}
		return ArrayEncode(list);
	}

	//实例的序列化
	private string ArrayEncode(HeroMessageData[] a)
	{
		// Two 0/1 entries per hero (isMode1 then isMode2), so hero k's values sit at positions 2k
		// and 2k+1. HeroModeDecode reads them from there.
		ArrayList list=new ArrayList();
		for(i=0;i<a.Length;i++)
		{
			list.Add(Convert.ToInt32(a[i].isMode1));
			list.Add(Convert.ToInt32(a[i].isMode2));
		}
		return ArrayEncode(list);
	}
	
	//实例等级序列化
	private string ArrayEncode(HouseAttribute[] a)
	{
		ArrayList list=new ArrayList();
		for(i=0;i<a.Length;i++)
		{
			list.Add(a[i].lv);
		}
		return ArrayEncode(list);
	}	
	
	//arrayList的序列化
	private string ArrayEncode(ArrayList list)
	{
		// Same joining rule as the int[] overload; each element is written with its own ToString.
		string s=string.Empty;
		for(int i=0;i<list.Count;i++)
		{
			s+=list[i].ToString();
			if(i!=list.Count-1)
				s+=",";
		}
		Debug.Log(s);
		return s;
	}	
	
	//int的序列化
	private string IntEncode(int i)
	{
		return i.ToString();
	}	
	
	//解析Json
	private void Decode(WWW www)
	{
		// The reply must have "ret" and "msg"; a ret that is not an integer makes int.Parse throw.
		LitJson.JsonData jd=LitJson.JsonMapper.ToObject(www.text);
		ret=int.Parse(jd["ret"].ToString());
		msg=jd["msg"].ToString();
		Debug.Log(ret+msg);
	}
	
	//服务器返回的解析
	private void DeCodeAll(WWW www)
	{
		// Restores the server save into the local stores in a fixed order. Unlocked level and
		// stage are set before StageDecode, because StageDecode passes them to SetStageInfo.
		// Optional keys have defaults: playerName becomes empty, physicalValue becomes 50,
		// physicalTime becomes the current time, ring is left alone when absent, and a null
		// petUnlocked becomes all zeros. Required keys that are missing or not numeric throw.
		LitJson.JsonData jd=LitJson.JsonMapper.ToObject(www.text);
	
		if(jd["data"]["user"].ContainsKey("playerName")&&jd["data"]["user"]["playerName"]!=null)
		{
			ParameterManager.SetPlayerName(jd["data"]["user"]["playerName"].ToString());	
		}
		else
		{
			ParameterManager.SetPlayerName(string.Empty);
		}
			ParameterManager.levelUnlocked=DecodeToInt(jd["data"]["user"]["levelUnlocked"].ToString());
			ParameterManager.stageUnlocked=DecodeToInt(jd["data"]["user"]["stageUnlocked"].ToString());
			ParameterManager.SetGuardStoneState(DecodeToInt(jd["data"]["user"]["guardstone"].ToString()));
			
#region 敌人图鉴解析
			EnemyUnlockDecode(jd["data"]["user"]["enemyUnlock"].ToString());
#endregion
			GoldStageController.SaveTime(jd["data"]["user"]["goldStageTime"].ToString());

#region 体力解析
			if(jd["data"]["user"].ContainsKey("physicalValue")&&jd["data"]["user"]["physicalValue"]!=null)
				ParameterManager.physicalValue=DecodeToInt(jd["data"]["user"]["physicalValue"].ToString());
			else ParameterManager.physicalValue=50;
			// The stamina value is pushed to GameInfoManager after ParameterManager is updated,
			// whether it came from the reply or the default of 50.
			GameInfoManager.GetInstance().SetPhysicalValue(ParameterManager.physicalValue);
			if(jd["data"]["user"].ContainsKey("physicalTime")&&jd["data"]["user"]["physicalTime"]!=null)
			PhysicalValue.SaveTime(jd["data"]["user"]["physicalTime"].ToString());
			else PhysicalValue.SaveTime(DateTime.Now);
#endregion

#region 道具
			ItemDecode(jd["data"]["user"]["itemNum"].ToString(),
			ParameterManager.itemdatas);
#endregion 
			
			ParameterManager.gold=DecodeToInt(jd["data"]["user"]["gold"].ToString());    //金币
			ParameterManager.SetGoldInfo();

					
			if(jd["data"]["user"].ContainsKey("ring"))
			{
			 if(jd["data"]["user"]["ring"]!=null)
				ParameterManager.ring=DecodeToInt(jd["data"]["user"]["ring"].ToString());
			 else ParameterManager.ring=0;
			 ParameterManager.SetRingInfo();
			}
			// High scores are read from data.leaderboards, not the data.highscore node that
			// UserData writes.
			ParameterManager.levelHighScore=DecodeToInt(jd["data"]["leaderboards"]["levelhighscore"].ToString());
			ParameterManager.endlessHighScore=DecodeToInt(jd["data"]["leaderboards"]["endlesshighscore"].ToString());			
			GameInfoManager.GetInstance().SetLevelHighScore(ParameterManager.levelHighScore);
			GameInfoManager.GetInstance().SetEndlessHighScore(ParameterManager.endlessHighScore);
			StageDecode(jd["data"]["user"]["stageInfo"].ToString(),GameInfoManager.GetInstance().GetAllStageInfo());
			
			HeroLevelDecode(jd["data"]["hero"]["heroLevel"].ToString(),ParameterManager.heroAttribute);
			HeroModeDecode(jd["data"]["hero"]["heroMode"].ToString(),ParameterManager.heroMessage);
			HeroUnlockDecode(jd["data"]["hero"]["heroUnlock"].ToString(),ParameterManager.roleUnlocked,ParameterManager.unlocked);
			HouseLevelDecode(jd["data"]["hero"]["houseLevel"].ToString(),ParameterManager.houseAttribute);
			HouseUnlockDecode(jd["data"]["hero"]["houseUnlock"].ToString(),ParameterManager.houseUnlocked);
			SuperComboUnlockDecode(jd["data"]["hero"]["superComboUnlocked"].ToString(),ParameterManager.superComboUnlocked);
			//petUnlocked
			if(jd["data"]["hero"].ContainsKey("petUnlocked"))
			{
				if(jd["data"]["hero"]["petUnlocked"]!=null)
				PetUnlockDecode(jd["data"]["hero"]["petUnlocked"].ToString(),ParameterManager.petUnlocked);
				else
				{
					// Builds PetCount zeros, e.g. PetCount 3 gives "0,0,0", so every pet is set to
					// locked.
					string str="0";
					for(int i=1;i<ParameterManager.PetCount;i++)
					{
						str+=",0";
					}
					PetUnlockDecode(str,ParameterManager.petUnlocked);
				}
			}
			
			AchievementDecode("Level",jd["data"]["achievement"]["levelScore"].ToString(),AchievementSystem.levelValue,AchievementSystem.levelGet);
			AchievementDecode("Hero",jd["data"]["achievement"]["heroScore"].ToString(),AchievementSystem.heroValue,AchievementSystem.heroGet);
			AchievementDecode("Enemy",jd["data"]["achievement"]["enemyScore"].ToString(),AchievementSystem.enemyValue,AchievementSystem.enemyGet);
			// The stored manga value is decremented by one before MangaPlay.
			HelperManager.GetInistance().MangaPlay(int.Parse(jd["data"]["teach"]["manga"].ToString())-1);
			HelperManager.GetInistance().SetStage((HelperManager.HelpState)(int.Parse(jd["data"]["teach"]["teachstate"].ToString())));
			
	}
	
	//string分割函数
	private string[] Decode(string s)
	{
		// Splits on commas only. An empty string yields one empty element, which int.Parse
		// rejects.
		return s.Split(',');
	}
	//int解析
	private int DecodeToInt(string s)
	{
		return int.Parse(s);
	}
		
	//hero生成
	private void HeroLevelDecode(string s, HeroAttribute[] hero)
	{
		// Loops over the parsed values, not the array, so the string must not have more entries
		// than heroes. Each hero gets its level, then Init, then is registered through
		// SetLevelInfo.
		string[] ss=Decode(s);
		for(i=0;i<ss.Length;i++)
		{
			hero[i].lv=int.Parse(ss[i]);
			hero[i].Init();
			ParameterManager.SetLevelInfo(hero[i]);			
		}
		Debug.Log(ss.Length);
	}	
	
	//解析Hero的模式装备
	private void HeroModeDecode(string s,HeroMessageData[] a)
	{
		Debug.Log(s);
		string[] ss=Decode(s);
		// Loops over the heroes and reads two values each, so the string needs 2×a.Length entries.
		for(i=0;i<a.Length;i++)
		{
			ParameterManager.SetModeInfo(1,int.Parse(ss[i*2]),i);
			ParameterManager.SetModeInfo(2,int.Parse(ss[i*2+1]),i);
		}		
		
	}
		
	//解析人物是否解锁
	private void HeroUnlockDecode(string s, int[] role, int[] unLock)
	{
		// The first l values fill role and the next l fill unLock. With l=2, "1,0,1,1" gives role
		// [1,0] and unLock [1,1]. Each 1 also calls the matching ParameterManager setter.
		string[] ss=Decode(s);
		int l=role.Length;
		for(i=0;i<l;i++)
		{
			role[i]=int.Parse(ss[i]);
			if(role[i]==1)
			{
				ParameterManager.SetRoleInfo(i);
			}
		}
		for(i=0;i<l;i++)
		{
			unLock[i]=int.Parse(ss[i+l]);
			if(unLock[i]==1)
			{
				ParameterManager.SetRoleUnlockInfo(i);
			}
		}
	}		
	
	//解析敌人是否解锁
	private void EnemyUnlockDecode(string s)
	{
		string[] ss=Decode(s);
		ParameterManager.SetEnemyInfo(ss);
	}
	
	//House的生成
	private void HouseLevelDecode(string s, HouseAttribute[] house)
	{
		string[] ss=Decode(s);
		// Like HeroLevelDecode: parsed-value count drives the loop, and each house gets lv, Init
		// and SetLevelInfo.
		for(i=0;i<ss.Length;i++)
		{
			house[i].lv=int.Parse(ss[i]);
			house[i].Init();
			ParameterManager.SetLevelInfo(house[i]);
		}
		Debug.Log(ss.Length);
	}
	
	//解析House是否解锁	
	private void HouseUnlockDecode(string s, int[] house)
	{
		// Uses the array length, so extra values in the string are ignored and missing ones throw.
		string[] ss=Decode(s);
		int l=house.Length;
		for(i=0;i<l;i++)
		{
			house[i]=int.Parse(ss[i]);
			if(house[i]==1)
			{
				ParameterManager.SetHouseInfo(i);
			}
		}
	}	
	
	//scker解析
	private void SuperComboUnlockDecode(string s, int[] sc)
	{
		string[] ss=Decode(s);
		int l=sc.Length;
		for(i=0;i<l;i++)
		{
			sc[i]=int.Parse(ss[i]);
			if(sc[i]==1)
			{
				ParameterManager.SetSuperComboInfo(i);
			}
		}
	}	
	//解析
	private void PetUnlockDecode(string s, int[] pet)
	{
		string[] ss=Decode(s);
		int l=pet.Length;
		for(i=0;i<l;i++)
		{
			pet[i]=int.Parse(ss[i]);
			if(pet[i]==1)
			{
				ParameterManager.SetPetInfo(i);
			}
		}
	}
	//道具解析
	private void ItemDecode(string s,ItemData[] item)
	{
		// Only the first item.Length values are used; each one goes through SetItemNum, not direct
		// assignment.
		string[] ss=Decode(s);
		int l=item.Length;
		for(i=0;i<l;i++)
		{
			item[i].SetItemNum(int.Parse(ss[i]));
		}
	}

	//stageInfo的解析
	private void StageDecode(string s,StageInfo[,] stageMap)
	{
		string[] ss=Decode(s);
		Debug.Log(s);
		// l is the total cell count of the 2D array (levels × stages), the size of each of the
		// three blocks written by the StageInfo encoder. Cell (i,j) reads score, hits and stars at
		// index, index+l and index+2l.
		int l=stageMap.Length;
		Debug.Log(ss.Length);
		GameInfoManager.GetInstance().SetStageInfo(ParameterManager.levelUnlocked,ParameterManager.stageUnlocked);
		for(i=0;i<ParameterManager.LevelCount;i++)
		{
			int index;
			for(int j=0;j<ParameterManager.StageCount;j++)
			{
				index=i*ParameterManager.StageCount+j;
				GameInfoManager.GetInstance().SetStageInfo(i,j,int.Parse(ss[index]),int.Parse(ss[index+l]) ,int.Parse(ss[index+l*2]),false);
			}
		}
		Debug.Log("levelUnlocked"+ParameterManager.levelUnlocked);
		Debug.Log("stageUnlocked"+ParameterManager.stageUnlocked);
	}	
	
	//成就值的解析
	private void AchievementDecode(string t,string s,int[] value,int[] get)
	{
		string[] ss=Decode(s);
		// The first l values are achievement values and the next l are claim flags, matching the
		// value-then-get order in UserData; t names the category for ScoreValue.
		int l=value.Length;
		Debug.Log(ss.Length);
		for(i=0;i<l;i++)
		{
			value[i]=int.Parse(ss[i]);
		}
		for(i=0;i<l;i++)
		{
			get[i]=int.Parse(ss[i+l]);
		}
		AchievementSystem.ScoreValue(t,value,get);
	}
	
	//错误弹出对话框
	private void SpawnWarnning(string message,bool isShow)
	{
		// Lets background uploads fail or succeed without showing a pop-up.
		if(isShow)
		{
			FloatingWindowManager.GetInistance().SpawnWarnning(message);
		}
	}
}
