/*
 * Super combo that raises tengman to y = 2.5 over 1.5 seconds and calls the base Gongji, then
 * lowers it to y = 0.4 over 2 seconds when the combo ends.
 */
using UnityEngine;

public class JinglingshuwuSuperCombo : SuperCombo {
	public GameObject tengman;
	
	public override void SuperComboStart () {
		iTween.MoveTo(tengman, iTween.Hash("y", 2.5f, "time", 1.5f, "easeType", iTween.EaseType.linear));
		Gongji();
	}
	
	public override void SuperComboEnd () {
		iTween.MoveTo(tengman, iTween.Hash("y", 0.4f, "time", 2.0f, "easeType", iTween.EaseType.linear));
	}
}
