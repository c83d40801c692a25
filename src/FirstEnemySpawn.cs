/*
 * Instantiates prefab once at each direct child of root and parents each copy under that child;
 * the static instance holds whichever component ran Awake last.
 */
using UnityEngine;

public class FirstEnemySpawn : MonoBehaviour
{
    public GameObject prefab;
    Transform tran;
    GameObject enemy;
    public Transform root;
    public static FirstEnemySpawn instance;

    void Awake()
    {
        instance = this;
    }

    public void Spwan()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            tran = root.GetChild(i);
            enemy = (GameObject)Instantiate(prefab, tran.position, Quaternion.identity);
            enemy.transform.SetParent(tran);
        }
    }
}
