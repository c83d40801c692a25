/*
 * Tutorial skeleton whose EnemyMove and PlayerTrigger do nothing. QieziTrigger spins it, spawns a
 * House_Qieziquanji effect and sends it flying with iTween. On arrival it plays siwang, and that
 * animation's Spine event destroys the skeleton after counting it in FirstTeachManager.enemyNum.
 */
using UnityEngine;
using PathologicalGames;

public class Teach_Kulou : EnemyData {
    //------------------属性-------------------
    public ObjectRotate rotate;
    private SpawnPool quanjiEffect;

	public override void Start () 
    {
        base.Start();
        quanjiEffect = ParameterManager.superComboPool;
	}

    public override void OnEnable()
    {
        base.OnEnable();
        base.transform.GetChild(0).rotation = Quaternion.identity;
        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            // On re-enable, the spin is switched off and rotate's transform and its first child
            // are set back to zero angles before the enemy moves again.
            rotate.enabled = false;
            rotate.transform.eulerAngles = Vector3.zero;
            rotate.transform.GetChild(0).eulerAngles = Vector3.zero;
            base.ToMove();
        }
    }

    public override void EnemyMove()
    {

    }

    public override void PlayerTrigger()
    {
    }

    /// <summary>
    /// 碰到切子，怪物死亡
    /// </summary>
    public override void QieziTrigger()
    {
        isDespawn = false;
        rotate.enabled = true;
        skeletAnim.timeScale = 1;
        ScoreAndGold();
        quanjiEffect.Spawn("House_Qieziquanji", transform.position, Quaternion.identity);
        // Flies in a straight line at speed 20 to x 13 and a y from the integer Random.Range,
        // which gives 2 to 19; iTween calls ToDeath on arrival.
        iTween.MoveTo(gameObject, iTween.Hash("x", 13, "y", Random.Range(2, 20), "speed", 20, "easeType", iTween.EaseType.linear, "onComplete", "ToDeath"));
    }
    public override void ToDeath()
    {
        collider2D.enabled = false;
        SoundManager.instance.PlayOneShot(deathSE);
        isDespawn = false;
        skeletAnim.state.SetAnimation(0, "siwang", false);
    }

    public override void Despawn()
    {
        // Stops any tween still running on this object before it is counted and destroyed.
        iTween.Stop(gameObject);
        // The tenth kill ends the wave once; later kills leave the lesson alone.
        FirstTeachManager.enemyNum++;
        if ( FirstTeachManager.enemyNum == 10)
        {
            FirstTeachManager.instance.FirstKillEnd();
        }
        Object.Destroy(gameObject);
    }

    public override void ScoreAndGold()
    {
        
    }

    public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // A Spine event raised during gongji also leads to death, through the same ToDeath path.
        if (state.ToString().Equals("gongji"))
        {
            ToDeath();
        }
        else if (state.ToString().Equals("siwang"))
        {
            Despawn();
        }
    }
}
