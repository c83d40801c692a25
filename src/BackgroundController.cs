/*
 * Collects the BackgroundMove children at Start so their iTween animations can be paused and
 * resumed together; bg stays null until Start runs.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour {
	
	public static BackgroundMove[] bg;
	
	// Use this for initialization
	void Start () {
		bg = gameObject.GetComponentsInChildren<BackgroundMove>();
	}

	public static void ToPause()
	{
		for(int i=0;i<bg.Length;i++)
		{
			iTween.Pause(bg[i].gameObject);
		}
	}
	
	public static void ToResume()
	{
		for(int i=0;i<bg.Length;i++)
		{
			iTween.Resume(bg[i].gameObject);
		}
	}
}
