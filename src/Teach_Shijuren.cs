/*
 * Tutorial giant driven each frame by its x position. It walks left, raises a rock between x 3 and
 * 10, and throws it once below x 3. After the rengshitou animation's Spine event, it creates the
 * thrown rock and turns around to run. Animations are compared through the Spine state's string
 * form, so a looping animation is not restarted on every frame.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;


public class Teach_Shijuren : MonoBehaviour
{

    //-------------属性---------------

    private bool isAttack, isRun;
    public GameObject shitou;
    private GameObject gongjishitou;
    public Animator anim;
    private int healthPoint;
    private SkeletonAnimation skeletAnim;
    private SpawnPool spawnPool;
    bool isDeath;
    Transform me;
    static Dictionary<string, int> dw;
    //------------方法----------------

    private void Awake()
    {
        
        skeletAnim = GetComponentInChildren<SkeletonAnimation>();
        me = transform;
    }

    private void Start()
    {
        // The event subscription relies on skeletAnim, which Awake has already fetched; Start also
        // resolves the Enemy pool and loads the thrown-rock prefab from Resources.
        spawnPool = PoolManager.Pools["Enemy"];
        skeletAnim.state.Event += new Spine.AnimationState.EventDelegate(Spine_Event);
        gongjishitou = (GameObject)Resources.Load("Prefabs/Enemy/Boss_Shijuren_Shitou");
        healthPoint = ParameterManager.enemy_Shijuren_Health;

        isAttack = false;
        isRun = false;
        isDeath = false;
        skeletAnim.state.SetAnimation(0, "jihuo", false);
    }

    private void Update()
    {


        if (healthPoint <= 0 && !isDeath)
        {
            ToDeath();
        }
        EnemyMove();
    }
    private void EnemyMove()
    {

        // Translate works in local space, so once the giant is turned to 180 degrees, Vector3.left
        // in the run branch carries it toward larger x. It stops moving at x 12.5 but keeps the
        // run animation while x is below 15.
        if (!isAttack && !isRun)
            transform.Translate(Vector3.left * 2 * Time.deltaTime);
        else if (transform.position.x < 12.5f && isRun)
            transform.Translate(Vector3.left * 6 * Time.deltaTime);
        else if (transform.position.x > 2 && isAttack)
            transform.Translate(Vector3.left * 0.5f * Time.deltaTime);


        if (transform.position.x < 15f && isRun)
        {
            me.eulerAngles = new Vector3(0, 180, 0);
            if (!skeletAnim.state.ToString().Equals("yidong"))
            {
                skeletAnim.state.SetAnimation(0, "yidong", true);
            }
        }
        else if (transform.position.x > 3f && transform.position.x < 10f && !isRun && !isAttack)
        {
            isAttack = true;
            me.eulerAngles = new Vector3(0, 0, 0);
            if (!skeletAnim.state.ToString().Equals("jushitou"))
            {
                skeletAnim.state.SetAnimation(0, "jushitou", true);
                shitou.collider2D.enabled = true;
                shitou.SetActive(true);
            }

        }//举石头到人
        else if (transform.position.x < 3 && isAttack)
        {
            // Between this throw and the rengshitou event both flags are false, so the first
            // branch keeps the giant walking at speed 2; since x is now below 3, the raise-rock
            // branch cannot start again.
            isAttack = false;
            if (skeletAnim.state.ToString().Equals("jushitou"))
            {
                skeletAnim.state.SetAnimation(0, "rengshitou", false);
                shitou.collider2D.enabled = false;
                shitou.SetActive(false);
            }
        }//人石头
    }

    private void Despawn()
    {
        spawnPool.Despawn(transform);
    }
    private void ToDeath()
    {

    }

    private void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (state.ToString().Equals("jihuo"))
        {
            skeletAnim.state.SetAnimation(0, "yidong", true);
        }
        else if (state.ToString().Equals("rengshitou"))
        {
            // The rock spawns at the position stored in its prefab, not at the giant.
            Object.Instantiate(gongjishitou, gongjishitou.transform.position, Quaternion.identity);
            
            isRun = true;
        }
        else if (state.ToString().Equals("siwang"))
        {
            Despawn();
        }
    }
}
