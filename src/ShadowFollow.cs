/*
 * Each frame, places this shadow under the target role: same x, y fixed at -3.75, z at 0.5,
 * rotation reset. With no target it does nothing, and an inactive target leaves it where it was.
 */
using UnityEngine;

public class ShadowFollow : MonoBehaviour {
    private Vector3 aroundPos;
	private Vector3 pos;
	public Transform trans;//当前跟随的Role
	private Quaternion angle;
	
	void Start () {
		angle = Quaternion.identity;

	}
	void Update () {
		if(trans!=null){
			if(trans.gameObject.activeSelf){
				pos=trans.position;pos.y=-3.75f;pos.z=0.5f;
				transform.position=pos;
				transform.rotation=angle;
			}else{
                print(11111111111L);
			}
		}
	}
}
