/*
 * The fortress gem. Any trigger tagged "Disorder" takes 5000 from the boss's health, shows the
 * number, resets the laser charge and stops the charge effects.
 */
using UnityEngine;

public class Boss_Yaosai_Baoshi : MonoBehaviour
{
	public Boss_Yaosai boss;

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag.Equals ("Disorder")) {
			boss.health -= 5000;
			boss.ReastLaserTime ();
			FloatingWindowManager.GetInistance ().SpawnPower (5000, transform.position);
			boss.Juqiquxiao ();
		}
	}
}
