/*
 * A thrown rock launched left and up at (-10, 5) by its Rigidbody2D. Past x = -4.5 it damages the
 * player, spawns an explosion, records an achievement, advances the tutorial for new players and
 * destroys itself.
 */
using UnityEngine;

public class Boss_Shijuren_Gongjishitou : MonoBehaviour
{
	public GameObject shitoubaozha;
	
	void Start ()
	{
		rigidbody2D.velocity = new Vector2 (-10, 5);
	}

	void Update ()
	{
		if (transform.position.x < -4.5f) {
			AchievementController.noHurt = false;
			ParameterManager.SetPlayerHealth (-ParameterManager.enemy_Shijuren_Power);
			Instantiate (shitoubaozha, transform.position, Quaternion.identity);
			AchievementController.GetInistance ().SetEnemyOther (2);

			if (HelperManager.state == HelperManager.HelpState.NewPlayer) {	
				FirstTeachManager.instance.Item ();
			}

			Destroy (gameObject);
		}
	}
}
