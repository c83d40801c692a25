/*
 * Moves a pooled rat down to y -3.53 at downSpeed, then across to x 8 at speed, using iTween
 * completion callbacks to chain the steps; touching an enemy or boss, or reaching x 8, plays a
 * sound, spawns the death effect and despawns it.
 */
using UnityEngine;
/// <summary>
/// 动态层  印刷厂_诅咒_攻击组件//满地乱窜的老鼠
/// </summary>
public class Shimo_laoshu : MonoBehaviour
{

	public float downSpeed;
	public float speed;
	private PathologicalGames.SpawnPool pool;

	// Use this for initialization
	void Start()
	{
		pool = PathologicalGames.PoolManager.Pools[ParameterManager.bullet_Shimozhaohuanshi_PoolName];
	}

    void OnEnable()
    {
        //设置大招出现的位置
        iTween.MoveTo(gameObject, iTween.Hash("y", -3.53f, "speed", downSpeed, "easeType", iTween.EaseType.linear,
                                              "oncomplete", "Run"));
    }

    void Run()
    {
        //设置大招出现的位置
        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, iTween.Hash("x", 8, "speed", speed, "easeType", iTween.EaseType.linear,
                                              "oncomplete", "DesSpawn"));
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag.Equals("Enemy") || col.tag.Equals("Boss"))
        {
            DesSpawn();
        }
    }

    void DesSpawn()
    {
        // Halting the tween first keeps it from moving the object after it returns to the pool.
        iTween.Stop(gameObject);
		SoundManager.instance.PlayOneShot(5);
        pool.Spawn("Shimo_siwang", transform.position, Quaternion.identity);
		pool.Despawn(transform);
    }
}
