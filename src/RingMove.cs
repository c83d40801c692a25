/*
 * Pooled ring pickup that pops up with a random velocity and falls under physics, playing a sound
 * each time it hits the ground. After two seconds it flies in a straight line to
 * ParameterManager.goldPos. On arrival it adds one ring through SetRing(1), spawns a sound and a
 * burst at goldBoomPos, and despawns. OnEnable and OnDisable keep it in
 * ParameterManager.otherArray only while active.
 */
using UnityEngine;
using System.Collections;

public class RingMove : MonoBehaviour {

    public float force;
    public float flySpeed;
    public int goldNum;
    public static float _Force;
    public static float _Jump;
    private Vector3 playerPos;
    PathologicalGames.SpawnPool goldPool;
    void Start()
    {
        playerPos = ParameterManager.goldPos;
        goldPool = ParameterManager.goldPool;
    }

    void OnEnable()
    {
        // _Force and _Jump are static, so each enabled ring overwrites the values shared with all
        // others; only the velocity set below belongs to this object.
        _Force = Random.Range(-force, force);
        _Jump = Random.Range(2, 5);
        rigidbody2D.velocity = new Vector2(_Force, _Jump);
        collider2D.enabled = true;
        this.StartCoroutine(Fly());
        ParameterManager.otherArray.Add(this.gameObject);
    }

    void OnDisable()
    {
        iTween.Stop(this.gameObject);
        StopAllCoroutines();
        ParameterManager.otherArray.Remove(this.gameObject);
    }

    public void OnCollisionEnter2D(Collision2D col)
    {
        // Every touch of an object tagged "Ground" spawns the sound again, so each bounce repeats
        // it.
        if (col.transform.tag.Equals("Ground"))
        {
            goldPool.Spawn("GoldbengSE");
        }
    }

    IEnumerator Fly()
    {
        // Waiting before reading playerPos also covers the first spawn, when Start has not yet run
        // at OnEnable time.
        yield return new WaitForSeconds(2);
        collider2D.enabled = false;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", playerPos.x, "y", playerPos.y, "speed", flySpeed,
                                           "easeType", iTween.EaseType.linear,
                                           "oncomplete", "GetRing"));
    }

    /// <summary>
    /// iTween calls this by name when the flight ends, so renaming it would stop the ring from
    /// being counted.
    /// </summary>
    void GetRing()
    {
        ParameterManager.SetRing(1);
        goldPool.Spawn("GoldBaozhaSE");
        goldPool.Spawn("JinbiBaozha",ParameterManager.goldBoomPos,Quaternion.identity);
        goldPool.Despawn(this.transform);

    }

}
