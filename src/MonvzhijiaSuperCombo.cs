/*
 * Super combo that lifts maojia to y = 0.5 over 1.5 seconds, calls the base Gongji and shows
 * wapian for 2 seconds alongside the tween. SuperComboEnd drops maojia to y = -3 over 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class MonvzhijiaSuperCombo : SuperCombo {
	
	public GameObject mofaqiu;
	public GameObject maojia;
	public GameObject wapian;
	
	public override void SuperComboStart () {
		iTween.MoveTo(maojia, iTween.Hash("y", 0.5f, "time", 1.5f, "easeType", iTween.EaseType.linear));
		Gongji();
		StartCoroutine(Wapian());
	}
	
	public override void SuperComboEnd () {
		iTween.MoveTo(maojia, iTween.Hash("y", -3f, "time", 2.0f, "easeType", iTween.EaseType.linear));
	}
	
	IEnumerator Wapian () {
		wapian.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		wapian.SetActive(false);
	}
}
