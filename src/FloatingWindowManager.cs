/*
 * Lazily created singleton that spawns pooled popups: floating damage numbers, warning messages,
 * stacked achievement notices, skill-effect labels and a loading indicator. Every spawn method
 * overwrites the shared fields trans, message, effect and _Pos, so those hold only the most recent
 * spawn. AccomplishNum counts achievement notices so that each new one stacks higher, until Reast
 * sets it back to zero. oldTrans keeps one skill-effect label alive at a time.
 */
using UnityEngine;

public class FloatingWindowManager
{
    private static FloatingWindowManager instance;
    //获取生成池
	public static PathologicalGames.SpawnPool pool;
    public static PathologicalGames.SpawnPool scPool;
    //声明需要的变量
    private Transform trans ;
    private Transform oldTrans;
    private Transform wwwload;
    private FloatingWindow message ;
    private SkillEffect effect;
    private Vector3 _Pos;
    private float AccomplishNum;

    //掉落时弹出警告框的初始位置
    private Vector3 warningPos = new Vector3(0f, -0.6f, 0f);

    public FloatingWindowManager()
    {

    }
    /// <summary>
    /// The two pools are copied from ParameterManager only when the instance is first created, and
    /// later calls reuse those references.
    /// </summary>
    public static FloatingWindowManager GetInistance()
    {
        if (instance == null)
        {
            instance = new FloatingWindowManager();
            pool = ParameterManager.floatingWindowPool;
            scPool = ParameterManager.superComboPool;
        }
        return instance;
    }

    //重置成就事件
    public void Reast()
    {
        // Sets the achievement stack back to the bottom row for the next SpawnAccomplish.
        AccomplishNum = 0;
    }

    //生成漂浮字体量控制
    public void SpawnPower(int power, Vector3 pos)
    {
        // A random horizontal jitter of up to ±0.15 and a lift of 0.5 keep repeated hits on the
        // same spot from landing exactly on top of each other.
        pos.x += Random.Range(-0.15f, 0.15f);
        pos.y += 0.5f;
        pos.z = 0;
        // The point is projected to the screen by the main camera and then back into the UI
        // camera's world space, so the text appears over the object.
        _Pos = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(pos));
        trans = pool.Spawn("Floating_power", _Pos, Quaternion.identity);
        message = trans.GetComponent<FloatingWindow>();
        message.SetPower(power);
    }   
    /// <summary>
    /// Same placement as SpawnPower, but uses the "Floating_baoji" prefab.
    /// </summary>
    public void SpawnBaoji(int power, Vector3 pos)
    {
        pos.x += Random.Range(-0.15f, 0.15f);
        pos.y += 0.5f;
        pos.z = 0;
        _Pos = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(pos));
        trans = pool.Spawn("Floating_baoji", _Pos, Quaternion.identity);
        message = trans.GetComponent<FloatingWindow>();
        message.SetPower(power);
    }

    //生成警告框
    public void SpawnWarnning(string text)
    {
        trans = pool.Spawn("Floating_Message", warningPos, Quaternion.identity);
        // A null spawn result is skipped rather than dereferenced.
        if (trans != null)
        {
            message = trans.GetComponent<FloatingWindow>();
            message.SetText(text, false);
        }
    }
    /// <summary>
    /// Same as SpawnWarnning except that it passes true to SetText.
    /// </summary>
    public void SpawnWarnningList(string text)
    {
        trans = pool.Spawn("Floating_Message", warningPos, Quaternion.identity);
        if (trans != null)
        {
            message = trans.GetComponent<FloatingWindow>();
            message.SetText(text, true);
        }
    }

    //生成成就提示
    public void SpawnAccomplish(string text, string description)
    {
        _Pos = warningPos;
        // Each earlier notice raises the next by 0.4: AccomplishNum 0 gives y -0.6, 1 gives -0.2
        // and 2 gives 0.2. The counter increases even when the spawn returns null.
        _Pos.y = warningPos.y + 0.4f * AccomplishNum;
        trans = pool.Spawn("Floating_Accomplish", _Pos, Quaternion.identity);
        AccomplishNum++;
        if (trans != null)
        {
            FloatingAccomplish _message = trans.GetComponent<FloatingAccomplish>();
            _message.SetText(text,description);
        }
    }

    //生成技能状态字体
    public void SpawnSkillEffect(string text)
    {
        // The prefab name is the text plus "SkillEffect", so "Speed" spawns "SpeedSkillEffect".
        trans = pool.Spawn("" + text + "SkillEffect", Vector3.zero, Quaternion.identity);
        trans.localScale = Vector3.one;
        effect = trans.GetComponent<SkillEffect>();
        effect.StartSkillEffect(text);
        // The previous label is despawned only while it is still active, which avoids despawning
        // one that has already gone back to the pool.
        if (oldTrans != null)
        {
            if (oldTrans.gameObject.activeSelf)
            {
                pool.Despawn(oldTrans);
            }
        }
        oldTrans = trans;        
    }
    public void RemoveOldTrans()
    {
        // Forgets the current label, so the next SpawnSkillEffect leaves it alone.
        oldTrans = null;
    }
    public void OpenWwwLoad()
    {
        wwwload = pool.Spawn("WWWLoading");
        wwwload.localScale = Vector3.one;
    }
    public void CloseWwwLoad()
    {
        // Unity's bool conversion on wwwload skips the call when the loader was never opened or
        // has been destroyed.
        if (wwwload && wwwload.gameObject.activeSelf)
            pool.Despawn(wwwload);
    }
}
