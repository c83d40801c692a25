/*
 * Hides the charge effect each time this is enabled; Chongneng shows it until the next enable.
 */
using UnityEngine;

public class MonvChongneng : MonoBehaviour {

	public GameObject chongneng;
	
	void OnEnable(){
		chongneng.SetActive(false);
	}

	public void Chongneng(){//启动充能特效
		if(!chongneng.activeSelf){
			chongneng.SetActive(true);
		}
	}
}
