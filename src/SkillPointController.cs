using UnityEngine;

/// <summary>
/// Puts magic stones (skill points) on the battlefield while the stage table's Magic_Stone rows
/// run: EnemySpawn sets the interval and calls StartSpawn every frame. Each stone takes one of the
/// points below this object; a tapped stone (SkillPoint) frees its point again.
/// </summary>
public class SkillPointController : MonoBehaviour
{
    public Transform[] points;

    public static SkillPointController instance;

    private SkillPoint[] stones;
    private GameObject stone;
    private float interval;
    private float time;

    void Awake()
    {
        instance = this;
        stones = new SkillPoint[points.Length];
        stone = Resources.Load("Prefabs/Button/SkillPointButton") as GameObject;
    }

    public void SetTime(float interval)
    {
        this.interval = interval;
        time = interval;
    }

    /// <summary>
    /// Counts down while time runs; when the interval has passed, a stone goes on a free point
    /// (none when every point holds one).
    /// </summary>
    public void StartSpawn()
    {
        if (ParameterManager.isTimeStop)
        {
            return;
        }
        time -= Time.deltaTime;
        if (time > 0)
        {
            return;
        }
        time = interval;
        int free = System.Array.IndexOf(stones, null);
        if (free >= 0)
        {
            GameObject o = Instantiate(stone, points[free].position, Quaternion.identity) as GameObject;
            stones[free] = o.GetComponentInChildren<SkillPoint>();
        }
    }

    public void RemovePos(SkillPoint point)
    {
        int i = System.Array.IndexOf(stones, point);
        if (i >= 0)
        {
            stones[i] = null;
        }
    }
}
