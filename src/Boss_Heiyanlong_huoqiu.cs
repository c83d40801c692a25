/*
 * A fireball that flies along its own left axis, tilted 20 degrees at each enable and turned
 * further by MoveRotate. It explodes when it leaves the y band from -3.5 to 4.5. It also explodes,
 * and hurts the player, when it reaches x < -4 with y between -3.5 and 3.5.
 */
using UnityEngine;

public class Boss_Heiyanlong_huoqiu : MonoBehaviour
{
	public float speed;
	public float healthPoint;
	public Animator anim;
	public Collider2D top;
	public Collider2D bottom;
	private bool isDeath;

	void OnEnable ()
	{
		transform.eulerAngles = new Vector3 (0f, 0f, 20f);
		top.enabled = true;
		bottom.enabled = true;
		isDeath = false;
	}
	
	void Update ()
	{
		if (!isDeath) {
			// Leaving this band ends the flight without damage.
			if (transform.position.y >= -3.5f && transform.position.y <= 4.5f) {
				transform.Translate (Vector3.left * speed * Time.deltaTime);
			} else {
				ToDeath ();
				anim.SetTrigger ("Baozha");
			}
			// If the check above just fired, y lies outside this narrower range, so the damage is
			// not also applied.
			if (transform.position.x < -4) {
				if (transform.position.y > -3.5f && transform.position.y < 3.5f) {
					ToDeath ();
					anim.SetTrigger ("Baozha");
					ParameterManager.SetPlayerHealth (-ParameterManager.enemy_Heiyanlong_HuoqiuPower);
					AchievementController.noHurt = false;
				}
			}
		}
	}

	void ToDeath ()
	{
		// Disabling both colliders stops further hits while the explosion plays. isDeath stops the
		// movement.
		isDeath = true;
		top.enabled = false;
		bottom.enabled = false;
	}

	public void MoveRotate (float z)
	{
		transform.eulerAngles += new Vector3 (0, 0, z);
	}
}
