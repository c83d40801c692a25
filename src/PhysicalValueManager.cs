/// <summary>
/// 体力管理.
/// </summary>
using UnityEngine;

/// <summary>
/// Shows stamina as "n/50" with a refill countdown, and offers a purchase of stamina for rings
/// through a confirm window. GetInstance returns the component whose Awake ran last, and it is null
/// before any Awake has run.
/// </summary>
public class PhysicalValueManager : MonoBehaviour
{
     
    private static PhysicalValueManager instance;
    public UILabel physicalValue_Label;//体力值
    public UILabel physicalTime_Label;//倒计时
    public UIButton buyBtn;//购买
    public UIButton yesBtn;//确认购买
    public UIButton noBtn;//取消购买
     
   private GameObject confirmWindow;
     
   public static PhysicalValueManager GetInstance()
   {
       return instance;
   }
 
	void Awake()
    {
        instance = this;
    }
 
    void Start()
    {
  
        BtnUpdate();
    }
     
   /// <summary>
   /// 如果开启了规则,并且没开启无限体力,刷新"购买"按钮
   /// </summary>
   public void BtnUpdate()
    {
        // Buying is offered only when on_off is set and infinitePhysical is 0. Otherwise the
        // button is hidden, no listeners are attached, and confirmWindow stays unassigned.
        if (ParameterManager.on_off 
            && ParameterManager.infinitePhysical == 0 )
        {
            // 50 is the cap shown in the label, so at 50 or more there is nothing to buy and the
            // button is hidden.
            if (ParameterManager.physicalValue >= 50)
                buyBtn.gameObject.SetActive(false);
           
            EventDelegate.Add(buyBtn.onClick, OpenWindow);
            EventDelegate.Add(yesBtn.onClick, BuyPhysicalValue);
            EventDelegate.Add(noBtn.onClick, CloseWindow);
            // The confirm window is taken as the parent of yesBtn, so the yes and no buttons must
            // sit directly inside that window object.
            confirmWindow = yesBtn.transform.parent.gameObject;
        }
        else
            buyBtn.gameObject.SetActive(false);
    } 
 
   void FixedUpdate()
    {
        // Refreshed every physics step: a value of 37 shows "37/50" with the countdown text, and
        // at 50 or more the countdown is blanked.
        physicalValue_Label.text = ParameterManager.physicalValue.ToString() + "/50";
        if (ParameterManager.physicalValue < 50)
            physicalTime_Label.text = PhysicalValue.timespan;
        else
            physicalTime_Label.text = string.Empty;
    } 
 
   /// <summary>
   /// 打开确认窗口
   /// </summary>
   void OpenWindow()
    {
        confirmWindow.SetActive(true);
    }
    /// <summary>
    /// 关闭确认窗口
    /// </summary>
    void CloseWindow()
    {
        confirmWindow.SetActive(false);
    }
    /// <summary>
    /// 购买体力
    /// </summary>
    void BuyPhysicalValue()
    {
        // SetRing is passed a cost of 4. The window closes, stamina is set and data is written
        // only when SetRing returns true; otherwise the window stays open.
        if(ParameterManager.SetRing(-4))
        {
            confirmWindow.SetActive(false);
            ParameterManager.SetPhysicalValue(50);
            JsonManager.JsonWriter();
        }
    }
}
