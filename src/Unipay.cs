/*
 * Bridges Unity to the Android activity. Static access creates a persistent object with this
 * component, and calls run a named method on the current activity with one string argument.
 * Payment result callbacks forward to the static RingButton, and another callback quits the
 * application.
 */
using UnityEngine;

public class Unipay : MonoBehaviour {
    private static Unipay instance;
    public static RingButton ring;
    static string JAVA_CLASS = "com.dataeye.Unipay";
    static string UNITY_CLASS = "com.unity3d.player.UnityPlayer";
    void Start()
    {
        instance = this;
    }
    public static Unipay getInstance()
    {
        // When none exists yet, creates a GameObject with this component and keeps it across scene
        // loads.
        if (!instance)
        {
            GameObject obj = new GameObject("Unipay");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<Unipay>();
        }
        return instance;
    }
    public static void test(string funname,string name)
    {
        instance.gxntest(funname, name);

    }
    public void gxntest(string funname, string name)
    {
        Debug.Log("gxntest click: ");
        AndroidJavaObject jo = new AndroidJavaClass(UNITY_CLASS);
        AndroidJavaClass jc = new AndroidJavaClass(UNITY_CLASS);
        // Fetches the running Android activity from the Unity player class and calls funname on it
        // with name as the argument.
        AndroidJavaObject jo1 = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call(funname, name);
    }


    public  void callToPay(string funname, string name)
    {
        Debug.Log("gxntest click: ");
        AndroidJavaObject jo = new AndroidJavaClass(UNITY_CLASS);
        AndroidJavaClass jc = new AndroidJavaClass(UNITY_CLASS);
        AndroidJavaObject jo1 = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call(funname, name);


    }
    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="ret"></param>
    public void mobilePaySucess(string ret)
    {
        Debug.Log("ret" + ret);
        // ring must be assigned before a payment result arrives.
        ring.GetRing();
    }
    /// <summary>
    /// 支付失败
    /// </summary>
    /// <param name="ret"></param>
    public void mobilePayFailed(string ret)
    {
        Debug.Log("ret" + ret);
        ring.PayFailed();
    }
    public void quitGame(string ret)
    {

        Application.Quit();
    }
    public void Btn_more()
    {
        Debug.Log("点击事件 Btn_more");
        // Asks the activity to run moreGame with an empty argument.
        getInstance().callToPay("moreGame", string.Empty);
    }

}
