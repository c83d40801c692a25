/*
 * An enemy that walks left. On player contact it attacks, and its "gongji" event costs the player
 * power and starts its death. QieziTrigger instead spawns a punch effect and tweens it spinning to
 * x = 13, and the tween's onComplete calls ToDeath. In both cases "siwang" plays, and that
 * animation's event despawns it and records a kill with id 3.
 */
using UnityEngine;
using PathologicalGames;
using LitJson;

public class Enemy_Kulou : EnemyData {

	public ObjectRotate rotate;

    SpawnPool quanjiEffect;

    public override void Start()
    {
        base.Start();

        quanjiEffect = ParameterManager.superComboPool;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        transform.GetChild(0).rotation = Quaternion.identity;

        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            // On reuse, spinning is switched off and the spinner and its child are put back to
            // zero angles, so the enemy does not keep the tilt from its last launch.
            rotate.enabled = false;
            rotate.transform.eulerAngles = Vector3.zero;
            rotate.transform.GetChild(0).eulerAngles = Vector3.zero;
            ToMove();
        }
    }

	public override void EnemyMove ()
	{
		if (isDespawn) {
			transform.Translate(Vector3.left*moveSpeed*jiansuSpeed*Time.deltaTime);
		}
	}

	public override void PlayerTrigger ()
	{
		// It stops walking so that it stands still through the attack animation.
		isDespawn = false;
        isPlayerTrigger = true;

		ToAttack (false);
	}
	
	public override void QieziTrigger ()
	{
        RemoveDebuff();
        isDespawn = false;

        rotate.enabled = true;

        quanjiEffect.Spawn("House_Qieziquanji", transform.position, Quaternion.identity);

        // The integer Random.Range gives a whole-number height from 2 to 19, and onComplete calls
        // ToDeath by message when the tween ends.
        iTween.MoveTo(gameObject, iTween.Hash("x", 13, "y", Random.Range(2, 20), "speed", 20, "easeType", iTween.EaseType.linear,"onComplete","ToDeath"));
	}

	public override void Despawn ()
	{
		AchievementController.GetInistance ().SetEnemyKillNum (3);
		spawnPool.Despawn (transform);
	}

	public override void ToDeath ()
	{
		base.ToDeath();
		skeletAnim.state.SetAnimation (0, "siwang", false);
	}

	public override void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString ().Equals ("gongji")) {
			ParameterManager.SetPlayerHealth (-power);
			ToDeath ();
		}else if(state.ToString().Equals("siwang")){
			Despawn();
		}

	}

}
