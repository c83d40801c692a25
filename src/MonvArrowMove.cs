/*
 * Turns this object each frame so that its right axis points at the touch position, ignoring
 * depth. It aims straight at the touch in one mode and eases toward it in the other. While skill
 * is set, the aim is held.
 */
using UnityEngine;

public class MonvArrowMove : MonoBehaviour {

	private Vector3 inputPos;
	private Vector3 _Pos;
	private Vector3 objPos;
	private Vector3 direction;
	private Vector3 inputRoa;
	private float angle;

	public static bool mode;//渲染模式，true为摇杆式控制，false为实时式控制
	public static bool skill;
	
	void Start () {
		// ExtendMode1 on hero entry 2 selects eased aiming; any other mode aims directly.
		if (ParameterManager.heroMessage [2].mode == AttackMode.ExtendMode1) {
			mode = false;	
		}
		else{
			mode = true;
		}
		skill = false;
		_Pos = ParameterManager.blank_Pos;
	}
	
	void Update () {
		inputPos = ParameterManager.blank_Pos;
		objPos = transform.position;
		if(!skill){//施放技能途中锁定方向
			if(mode){
				direction = inputPos - objPos;
				direction.z = 0;
				direction = direction.normalized;
			}
			else{
				// Each frame covers about 2*deltaTime of the gap, roughly 3% at 60 fps, so the aim
				// trails the input.
				_Pos = Vector3.Lerp(_Pos,inputPos,2f*Time.deltaTime);
				direction = _Pos-objPos;
				direction.z = 0;
				direction = direction.normalized;
			}
			transform.right = direction;
			if(transform.rotation.y == 1){//朝左瞄准时左右翻转会反过来，所以这里就改变朝向
				transform.rotation = new Quaternion(0,0,1,0);
			}
		}
	}
}
