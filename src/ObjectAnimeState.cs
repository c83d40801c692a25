/*
 * Exposes parameterless methods that destroy, show, hide or despawn this GameObject. When poolName
 * is set, Start looks up that pool in PoolManager.
 */
using UnityEngine;
using PathologicalGames;

public class ObjectAnimeState : MonoBehaviour
{
    public bool isActive;
    public string poolName;
    public Transform trans;
    private SpawnPool spawnPool;
    void Start()
    {
        if (!poolName.Equals(string.Empty))
        {
            spawnPool = PoolManager.Pools[poolName];
        }
    }
    
	public void GameObjectDestroy()
    {
        Destroy(gameObject);
    }
    public void GameObjectActiveTrue()
    {
        gameObject.SetActive(true);
    }
    public void GameObjectActiveFalse()
    {
        // Hiding happens only when isActive is set; otherwise the call does nothing.
        if (isActive)
            gameObject.SetActive(false);
    }
    public  void PoolDespawn()
    {
        // Needs poolName set before Start and trans assigned, or spawnPool and trans are null.
        spawnPool.Despawn(trans);
    }
}
