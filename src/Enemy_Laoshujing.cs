/*
 * An enemy that moves itself in LateUpdate, outside EnemyMove, pausing only during a time stop,
 * and returns to the pool once left of x = -11. On death, the "siwang" event enables the shu1 and
 * shu2 colliders, slows the body to 0.5, records kill 13 and loops "shu".
 */
using UnityEngine;
using PathologicalGames;
using LitJson;

public class Enemy_Laoshujing : EnemyData {

	private float _Speed;
    public Collider2D shu1, shu2;

	public override void OnEnable ()
	{
		base.OnEnable ();
        // Both colliders start off on each enable, so they only become active after the death
        // event.
        shu1.enabled = false; shu2.enabled = false;

        // _Speed goes back to moveSpeed here because the death event lowered it to 0.5.
        _Speed = moveSpeed;

		if (isFirst) {
				isFirst = false;
		} else {
            ToMove();
		}
	}

	void LateUpdate() {
		if (!ParameterManager.isTimeStop) {
			me.Translate (Vector3.left * _Speed * jiansuSpeed * Time.deltaTime);
		}
		
		if (me.position.x < -11) {
			Despawn ();
		}
	}

	public override void EnemyMove ()
	{
		
	}

	public override void PlayerTrigger ()
	{
        if (ParameterManager.isJisiDun)
            ToDeath();

	}
	
	public override void QieziTrigger ()
	{
		
	}

	public override void Despawn ()
	{
		spawnPool.Despawn (transform);
	}

	public override void ToDeath ()
	{
		base.ToDeath();
        skeletAnim.state.SetAnimation(0, "siwang", false);

	}

	public override void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{

        if (state.ToString().Equals("siwang"))
        {
            shu1.enabled = true;
            shu2.enabled = true;
            // After death it keeps drifting left at 0.5, times jiansuSpeed, until the x < -11
            // check despawns it.
            _Speed = 0.5f;

            AchievementController.GetInistance().SetEnemyKillNum(13);

            skeletAnim.state.SetAnimation(0, "shu", true);
        }

    }
}
