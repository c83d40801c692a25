/*
 * Waits half a second, then loads the Teach scene for a new player or the Battle scene otherwise.
 * Each frame it shows the load progress on the slider and as a whole percentage, for example 0.9
 * as 90%.
 */
using UnityEngine;
using System.Collections;

public class LoadingControl : MonoBehaviour {

public UILabel label;
public UISlider slider;
private AsyncOperation async = null;
private int progress;

void Awake()
{
	StartCoroutine (loadScene ());
}

IEnumerator loadScene()
{
	yield return new WaitForSeconds (0.5f);

	if(HelperManager.state == HelperManager.HelpState.NewPlayer)
	{
		async = Application.LoadLevelAsync ("Teach");
	}
	else
	{
		async = Application.LoadLevelAsync ("Battle");
	}

	yield return async;
}

void Update()
{
	if(async != null) 
	{
		slider.value = async.progress;
		progress = (int)(async.progress * 100f);
		label.text = progress + "%";
	}
}

}
