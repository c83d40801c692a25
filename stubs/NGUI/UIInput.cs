// Stand-in for the NGUI plug-in: text input fields.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string text = "";

	/// <summary>The typed text, never null.</summary>
	public string value
	{
		get { return text; }
		set { text = value ?? ""; }
	}
}
