/*
 * Each time the object is enabled, it waits startTime seconds, stops all child particle systems,
 * waits endTime more and then destroys itself, or despawns into the pool named by poolName.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ParticleTimeStop : MonoBehaviour
{
    public float startTime;
    public float endTime;
    private ParticleSystem[] particles;
    public string poolName;
    private SpawnPool pool;
    void Start()
    {
        // OnEnable runs before Start, but the coroutine's first wait gives Start time to fill this
        // array before it is used.
        particles = GetComponentsInChildren<ParticleSystem>();
        if (!poolName.Equals(string.Empty))
            pool = PoolManager.Pools[poolName];
    }

    void OnEnable()
    {
        StartCoroutine(Death());
    }
    void OnDisable()
    {
        // Stopping the coroutine on disable lets a pooled object restart its timing from zero on
        // the next enable.
        StopAllCoroutines();
    }
    IEnumerator Death()
    {

        yield return new WaitForSeconds(startTime);
        foreach (ParticleSystem rend in particles) 
        {
            rend.particleSystem.Stop();
        }
        yield return new WaitForSeconds(endTime);
        if(poolName.Equals(string.Empty))
            Destroy(gameObject);
        else
            pool.Despawn(transform);
    }
}
