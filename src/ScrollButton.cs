/*
 * Makes a button move a scroll bar by moveValue, back for last and forward for next, and tells
 * HeroBookSpeak to step the same way.
 */
using UnityEngine;

public class ScrollButton : MonoBehaviour
{
	public enum ButtonType
	{
		last,
		next
	}
	public UIScrollBar scrollBar;
	public ButtonType buttonType;
	public float moveValue;


	private UIButton button;

	// Use this for initialization
	void Awake ()
	{
		button = GetComponent<UIButton>();

		EventDelegate.Add(button.onClick, ChangeScroll);
	}

	void ChangeScroll()
	{
		if (buttonType == ButtonType.last)
		{
			scrollBar.value -= moveValue;
			HeroBookSpeak.Last();
		}
		else if (buttonType == ButtonType.next)
		{
			scrollBar.value += moveValue;
			HeroBookSpeak.Next();
		}
	}
}
