// Stand-in for the NGUI plug-in: buttons (UIButtonColor, UIButton); UICamera.Notify delivers their clicks.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	/// <summary>The colour of the button in its normal state (held only, nothing is drawn).</summary>
	public Color defaultColor = Color.white;
}

public class UIButton : UIButtonColor
{
	/// <summary>Run on a click, unless the button component or the object's collider is disabled.</summary>
	public List<EventDelegate> onClick = new List<EventDelegate>();

	string normal = "";

	/// <summary>The sprite shown in the normal state; setting it also shows it on the object's UISprite.</summary>
	public string normalSprite
	{
		get { return normal; }
		set
		{
			normal = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}
