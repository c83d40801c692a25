/*
 * Super combo that slides mofaqiu to x = -4 over 2 seconds and calls the base Gongji; when the
 * combo ends, it slides mofaqiu back to x = -5.81.
 */
using UnityEngine;

public class DiguoyaosaiSuperCombo : SuperCombo {
	
	public GameObject mofaqiu;
	
	public override void SuperComboStart () {
		iTween.MoveTo(mofaqiu, iTween.Hash("x", -4f, "time", 2.0f, "easeType", iTween.EaseType.linear));
		Gongji();
	}
	
	public override void SuperComboEnd () {
		iTween.MoveTo(mofaqiu, iTween.Hash("x", -5.81f, "time", 2.0f, "easeType", iTween.EaseType.linear));
	}
}
