// Stand-in for the NGUI plug-in: UICamera, which delivers the start program's clicks and presses to NGUI objects.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The camera that sees the UI: here, the main camera.</summary>
	public static Camera currentCamera { get { return Camera.main; } }

	/// <summary>
	/// Delivers an event to an object as a tap on it would. "OnClick": nothing if the object is
	/// inactive, its collider is disabled or its UIButton is disabled; otherwise the button's
	/// onClick runs, an enabled UIToggle flips, UIEventListener.onClick runs, and the object's
	/// scripts get OnClick(). "OnPress" (obj: bool pressed): UIEventListener.onPress and the
	/// scripts' OnPress(bool). Any other name is sent to the scripts with obj.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return;
		UIEventListener listener = go.GetComponent<UIEventListener>();

		if (funcName == "OnClick")
		{
			UIButton button = go.GetComponent<UIButton>();
			if (button != null && !button.enabled) return;
			if (button != null) EventDelegate.Execute(button.onClick);
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null && toggle.enabled) toggle.Click();
			if (listener != null && listener.onClick != null) listener.onClick(go);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		else if (funcName == "OnPress")
		{
			bool pressed = obj is bool && (bool)obj;
			if (listener != null && listener.onPress != null) listener.onPress(go, pressed);
			go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}
}
