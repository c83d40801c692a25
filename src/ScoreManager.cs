/// <summary>
///排行榜.
/// </summary>
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;
 
/// <summary>
/// Leaderboard screen. It checks the network and makes sure a non-guest user has a nickname,
/// uploading a new one to the server. It optionally uploads the user's own high scores, then
/// downloads the level and endless boards and fills one grid for each.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public GameObject scoreButton;
    public UIInput input;
    public UIButton inputBtn;
    public UIButton backBtn,yes_ConfirmBtn,no_ConfirmBtn,touristBtn;
    public UIToggle[] toggles;
    public UIScrollView scroll;
    public UIGrid levelGrid, endlessGrid;
 
    private GameObject _Obj;
    private GameObject confirmWindow, touristWindow;
    private ScoreButton _ScoreButton;
    private List<ScoreInfo> scoreInfo;
    /// <summary>
    /// One leaderboard row, with name and score kept as the strings received.
    /// </summary>
    public struct ScoreInfo
    {
        public string heroName;
        public string heroScore;
        public ScoreInfo(string name, string score)
        {
            heroName = name;
            heroScore = score;
        }
    }
    public delegate bool QueryScore(int i);
 
    /// <summary>
    /// Counts one-second waits. It is shared by all three coroutines and each resets it when it
    /// starts.
    /// </summary>
    private int overTime;
    private string playerName;
    private int ret;
    /// <summary>
    /// Set while CreatPlayerName runs so that a second name upload is ignored until the first one
    /// ends.
    /// </summary>
    private bool isLoad;
    private string msg = string.Empty;
 
    void Awake()
    {
        // Back is bound before the network check so it still works offline.
        EventDelegate.Add(backBtn.onClick, SceneManager.GetInistance().ToMain);
 
        // When offline, Awake returns here, so the toggles and the confirm and tourist buttons are
        // never bound and both window fields stay null.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
            return;
        }
        EventDelegate.Add(toggles[0].onChange, OpenLevel);
        EventDelegate.Add(toggles[1].onChange, OpenEndless);
        EventDelegate.Add(yes_ConfirmBtn.onClick, Confirm_Yes);
        EventDelegate.Add(no_ConfirmBtn.onClick, Confirm_NO);
        EventDelegate.Add(touristBtn.onClick, Tourist);
        // Each window is the parent object of its button.
        confirmWindow = yes_ConfirmBtn.transform.parent.gameObject;
        touristWindow = touristBtn.transform.parent.gameObject;
        isLoad = false;
 
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // A userName of "temp" marks a guest, who gets the tourist window. A named user with
            // no playerName gets the name input, with the word filter loaded first. Anyone else
            // gets the confirm window asking whether to upload scores.
            if (!ParameterManager.userName.Equals("temp"))
            {
                if (ParameterManager.playerName.Equals(string.Empty))
                {
                    input.gameObject.SetActive(true);
                    FilterSpecial.LoadWord();
                    EventDelegate.Add(inputBtn.onClick, PlayerName);
                }
 
                else
                {
                    confirmWindow.SetActive(true);
                }
            }
            else
            {
                touristWindow.SetActive(true);
            }
        }
        else
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
        }
    }
 
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.GetInistance().ToMain();
        }
    }
 
    #region 将改名字数据上传至服务器
    /// <summary>
    /// Posts username plus the JSON from UpdateData to users/update, then reads the result code.
    /// </summary>
    IEnumerator CreatPlayerName()
    {
        if (!isLoad)
        {
            isLoad = true;
            overTime = 0;
            FloatingWindowManager.GetInistance().OpenWwwLoad();
            WWWForm form = new WWWForm();
            form.AddField("username", ParameterManager.userName);
            form.AddField("updateData", UpdateData());
            WWW data = new WWW(ParameterManager.url + "users/update", form);
            // Polls once per second. After the 8th wait without completion (overTime 8 > 7) it
            // gives up, so the timeout is about eight seconds.
            while (!data.isDone)
            {
                Debug.Log("正在连接服务器");
                yield return new WaitForSeconds(1.0f);
                overTime++;
                if (overTime > 7)
                {
                    FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
                    FloatingWindowManager.GetInistance().CloseWwwLoad();
                    isLoad = false;
                    yield break;
                }
            }
            // On a transport error, isLoad is reset so the user can press the button again.
            if (data.error != null)
            {
                FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
                FloatingWindowManager.GetInistance().CloseWwwLoad();
                isLoad = false;
                yield break;
            }
            try
            {
                Debug.Log(data.text);
                // Decode fills ret and msg. ret 0 means the name was accepted and 1 means it is
                // taken; any other value only closes the loading indicator.
                Decode(data);
                if (ret == 0)
                {
                    Debug.Log("修改名字成功");
                    input.gameObject.SetActive(false);
                    // The name is stored locally from input.value only after the server accepts
                    // it. The confirm window then offers the score upload.
                    ParameterManager.SetPlayerName(input.value);
                    FloatingWindowManager.GetInistance().CloseWwwLoad();
                    confirmWindow.SetActive(true);
                }
                else if (ret == 1)
                {
                    FloatingWindowManager.GetInistance().SpawnWarnning("昵称已存在");
                }
            }
            finally
            {
                // This block runs on success, on ret 1 and when Decode throws on a malformed
                // reply, so each path closes the indicator and clears isLoad.
                FloatingWindowManager.GetInistance().CloseWwwLoad();
                isLoad = false;
            }
        }
    }
    #endregion
 
    #region 将通关数据上传
    /// <summary>
    /// Sends username, playerName and both high scores, then on success chains HighScore so the
    /// boards show the updated values.
    /// </summary>
    IEnumerator PostHighScore()
    {
        overTime = 0;
        WWWForm levelForm = new WWWForm();
        levelForm.AddField("username", ParameterManager.userName);
        levelForm.AddField("playerName", ParameterManager.playerName);
        levelForm.AddField("levelhighscore", ParameterManager.levelHighScore);
        levelForm.AddField("endlesshighscore", ParameterManager.endlessHighScore);
        Debug.Log(ParameterManager.levelHighScore);
        WWW levelData = new WWW(ParameterManager.url + "leaderboards/lhighscore", levelForm);
        while (!levelData.isDone)
        {
            Debug.Log("正在修改排行榜数据");
            yield return new WaitForSeconds(1.0f);
            overTime++;
            if (overTime > 7)
            {
                FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
                FloatingWindowManager.GetInistance().CloseWwwLoad();
                yield break;
            }
        }
        // On failure the boards are not downloaded and both grids stay empty.
        if (levelData.error != null)
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
            FloatingWindowManager.GetInistance().CloseWwwLoad();
            yield break;
        }
        Debug.Log("修改排行榜数据连接成功");
        StartCoroutine(HighScore());
    }
 
 
    IEnumerator HighScore()
    {
        overTime = 0;
        // Both requests start together and the loop waits for both of them under one shared
        // timeout of about eight seconds.
        WWW levelData = new WWW(ParameterManager.url + "leaderboards/lhighscore/0");
        WWW endlessData = new WWW(ParameterManager.url + "leaderboards/ehighscore/0");
        while (!levelData.isDone || !endlessData.isDone)
        {
            Debug.Log("正在获取排行榜数据");
            yield return new WaitForSeconds(1.0f);
            overTime++;
            if (overTime > 7)
            {
                FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
                FloatingWindowManager.GetInistance().CloseWwwLoad();
                yield break;
            }
        }
 
        if (levelData.error != null ||
            endlessData.error != null)
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("服务器连接失败，请检查网络");
            FloatingWindowManager.GetInistance().CloseWwwLoad();
            yield break;
        }
        Debug.Log(levelData.text);
        Debug.Log(endlessData.text);
        Debug.Log("获取排行榜数据成功");
        // AddList replaces scoreInfo on each call, so each grid must be filled right after its own
        // AddList. The level grid goes first, then the endless grid.
        AddList(levelData.text, "levelhighscore", ParameterManager.levelHighScore);
        ScoreButtonInit(levelGrid);
        AddList(endlessData.text, "endlesshighscore", ParameterManager.endlessHighScore);
        ScoreButtonInit(endlessGrid);
        ResetPosition();
        FloatingWindowManager.GetInistance().CloseWwwLoad();
    }
    #endregion
 
    #region 上传改名数据，“名字content”中
    /// <summary>
    /// Builds {"data":{"user":{"playerName":...}}} from the input text and keeps the name in
    /// playerName.
    /// </summary>
    string UpdateData()
    {
        playerName = input.value;
        JsonData data = new JsonData();
        data["data"] = new JsonData();
        data["data"]["user"] = new JsonData();
        data["data"]["user"]["playerName"] = playerName;
        return data.ToJson();
    }
    #endregion
 
    void PlayerName()
    {
        // An empty name is rejected before the sensitive-word filter runs.
        if (input.value.Equals(string.Empty))
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("名字不能为空");
            return;
        }
        // A true result from FindWord means the text contains a filtered word.
        if (FilterSpecial.FindWord(input.value))
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("不能包含敏感词");
            return;
        }
        StartCoroutine(CreatPlayerName());
    }
 
    #region 解析数据
    void Decode(WWW www)
    {
        JsonData jd = JsonMapper.ToObject(www.text);
        // The reply must have an integer "ret" and a "msg" key, or parsing throws.
        ret = int.Parse(jd["ret"].ToString());
        msg = jd["msg"].ToString();
        Debug.Log(ret + msg);
    }
    #endregion
 
    #region  添加到 scoreinfo
    /// <summary>
    /// Row 0 is always the user's own score, labelled 游客 for a guest. Server rows follow in the
    /// order received, skipping null names and scores of "0". Example: own score 80 with server
    /// rows A 120 and B 0 gives rows self 80 and A 120.
    /// </summary>
    void AddList(string str, string scoreKey, int myScore)
    {
        JsonData jd = JsonMapper.ToObject(str);
        scoreInfo = new List<ScoreInfo>();
        if (RegistLogin.GetInstance().QueryTourist())
            scoreInfo.Add(new ScoreInfo("游客", myScore.ToString()));
        else
            scoreInfo.Add(new ScoreInfo(ParameterManager.playerName, myScore.ToString()));
        for (int i = 0; i < jd.Count; i++)
        {
            // Each server row must contain scoreKey, or reading its value throws.
            if (jd[i]["playerName"] != null &&
                !jd[i][scoreKey].ToString().Equals("0"))
                scoreInfo.Add(new ScoreInfo(jd[i]["playerName"].ToString(), jd[i][scoreKey].ToString()));
        }
    }
    #endregion
 
    #region 按钮初始化 
    /// <summary>
    /// Creates one ScoreButton per row and passes the row index, so index 0 is the user's own
    /// entry.
    /// </summary>
    void ScoreButtonInit(UIGrid grid)
    {
        for (int i = 0; i < scoreInfo.Count; i++)
        {
            _Obj = GameObject.Instantiate(scoreButton) as GameObject;
            // Parenting is done through transform.parent, so localScale is reset to one by hand.
            _Obj.transform.parent = grid.transform;
            _Obj.transform.localScale = Vector3.one;
            _ScoreButton = _Obj.GetComponent<ScoreButton>();
            _ScoreButton.SetValue(i, scoreInfo[i].heroName, scoreInfo[i].heroScore);
        }
        grid.Reposition();
    }
    #endregion
 
    void OpenLevel()
    {
        // onChange also fires when a toggle turns off. Returning here lets only the toggle being
        // switched on change the visible grid.
        if (toggles[0].value == false) return;
        endlessGrid.gameObject.SetActive(false);
        levelGrid.gameObject.SetActive(true);
        ResetPosition();
    }
    void OpenEndless()
    {
        if (toggles[1].value == false) return;
        levelGrid.gameObject.SetActive(false);
       endlessGrid.gameObject.SetActive(true);
        ResetPosition();
    }
 
    void ResetPosition()
    {
        // Scrolls the list back to its start after a grid switch or refill.
        scroll.ResetPosition();
    }
     
    /// <summary>
    /// Yes uploads and then downloads, while No only downloads. Both open the loading indicator,
    /// which the coroutines close on every exit.
    /// </summary>
    void Confirm_Yes()
    {
        FloatingWindowManager.GetInistance().OpenWwwLoad();
        StartCoroutine(PostHighScore());
        confirmWindow.SetActive(false);
    }
    void Confirm_NO()
    {
        FloatingWindowManager.GetInistance().OpenWwwLoad();
        StartCoroutine(HighScore());
        confirmWindow.SetActive(false);
    }
    /// <summary>
    /// The guest path skips the upload and only fetches the boards.
    /// </summary>
    void Tourist()
    {
        FloatingWindowManager.GetInistance().OpenWwwLoad();
        StartCoroutine(HighScore());
        touristWindow.SetActive(false);
    }
}
