/*
 * A single speech bubble that shows a text and hides itself two seconds after it becomes active.
 * Awake registers it as the static instance and hides it, so an Init call is what makes it appear.
 */
using UnityEngine;

/// <summary>
/// 英雄说话气泡框
/// </summary>

public class HeroSpeakMessage : MonoBehaviour {

    public UILabel speakMess;                //气泡显示文字
	[HideInInspector]
    public Transform trans;
    public static HeroSpeakMessage instance;

    private void Awake()
    {
        instance = this;
        trans = this.transform;
        this.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        Invoke("ToDestroy", 2);
    }

    public void Init(string str,Vector3 pos){
        // Maps the world point to screen space with the main camera, then back to world space with
        // the UI camera, so the bubble sits over the given point.
        trans.position = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(pos));
        speakMess.text = str;
        // If the bubble is already showing, OnEnable does not run again, so it still hides on the
        // earlier two-second timer.
        this.gameObject.SetActive(true);
    }
	
	public void Init(string str){
        speakMess.text = str;
        this.gameObject.SetActive(true);
    }
    public void ToDestroy() {
        // The object is only hidden, not destroyed, so instance stays usable for the next Init.
        CancelInvoke("ToDestroy");
        this.gameObject.SetActive(false);
    }
}
