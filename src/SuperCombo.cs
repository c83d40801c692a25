/*
 * Runs the chosen super combo. Start loads the prefab for ParameterManager.superComboType, reads
 * its cost from scData and places an instance under spriteRenderer. Skill spends that cost, sets
 * isPlaying and calls the subclass's SuperComboStart. Each timed coroutine started by Gongji opens
 * the black overlay, spawns its pooled effects, calls SuperComboEnd, closes the overlay and clears
 * isPlaying. cost and o are set only in Start, so they match the type as it was at that point.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public abstract class SuperCombo : MonoBehaviour
{

    public Transform spriteRenderer; //SuperCombo的位置
    public Animator black; //黑幕动画

    [HideInInspector]
    public SpawnPool pool;  //SuperCombo的对象池
    [HideInInspector]
    public GameObject scSprite; //SuperCombo的实体
    [HideInInspector]
    public GameObject o; //使徒炮的拉炮对象
    [HideInInspector]
    public SkillCD skillCD; //SuperCombo的CD

    public bool isPlaying; //判定是否正在播放

    /// <summary>
    /// cost stays at 0 for Null (no super combo chosen), because it is only read for the other types.
    /// </summary>
    private int cost; //消耗的技能点
    private void Start()
    {
        pool = ParameterManager.superComboPool;
        isPlaying = false;
        //根据目前需要使用的超级必杀的类型，赋予对应的对象实例
        switch (ParameterManager.superComboType)
        {
            case SuperComboType.Shandian:
                scSprite = Resources.Load("Prefabs/SuperCombo/SC_Shandianfengbao") as GameObject;
                break;
            case SuperComboType.Shijian:
                scSprite = Resources.Load("Prefabs/SuperCombo/SC_Shijiantingzhi") as GameObject;
                break;
            case SuperComboType.Shitupao:
                scSprite = Resources.Load("Prefabs/SuperCombo/SC_Shitupao") as GameObject;
                break;
        }
        //当选择了超级必杀（不是Null）的时候，为SuperCombo在其对应的位置附上实体
        if (ParameterManager.superComboType != SuperComboType.Null)
        {
            // scData is indexed by the enum's integer value, so its entries must line up with the
            // SuperComboType order.
            cost = ParameterManager.scData[(int)ParameterManager.superComboType].cost;
            //创建实体
            o = Instantiate(scSprite, spriteRenderer.position, Quaternion.identity) as GameObject;
            o.transform.parent = spriteRenderer;//设定为父级
            o.transform.localScale = new Vector3(1, 1, 1);//大小不变
        }
    }

    //继承后用此方法发动英雄的SuperCombo
    public abstract void SuperComboStart();

    //继承后用此方法关闭SuperCombo
    public abstract void SuperComboEnd();

    /// <summary>
    /// 根据技能点判断是否可以释放
    /// </summary>
    public void Skill()
    {
        if (!isPlaying)
        {
            // Spending down to exactly zero is allowed; isPlaying then blocks further casts until
            // one of the coroutines below reaches its end.
            if (ParameterManager.skillPoint - cost >= 0)
            {
                isPlaying = true;
                ParameterManager.skillPoint -= cost;
                SuperComboStart();
                skillCD.UseIt();
            }
        }
        else
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("技能正在释放中…");
        }
    }
    /// <summary>
    /// 触发SuperCombo的协程
    /// </summary>
    public void Gongji()
    {
        // Null has no case here, so Gongji does nothing when no super combo is chosen.
        switch (ParameterManager.superComboType)
        {
            case SuperComboType.Shandian:
                StartCoroutine(Shandian());
                break;
            case SuperComboType.Shijian:
                StartCoroutine(Shijian());
                break;
            case SuperComboType.Shitupao:
                StartCoroutine(Shitupao());
                break;
        }
    }

    /// <summary>
    /// Shandian的触发效果:闪电风暴
    /// </summary>
    /// <returns></returns>
    public IEnumerator Shandian()
    {
        CustomCount.instance.setType("使用闪电风暴");
        CountlyManager.Emit("使用闪电风暴", 1);

        black.SetTrigger("open"); //黑幕启动
        // Timeline: 2 s for the overlay, then the cloud and thunder, 2 s more, then 20 bolts 0.25
        // s apart, about 9 s in all before isPlaying is cleared.
        yield return new WaitForSeconds(2f);
        pool.Spawn("SC_shandian_yun", new Vector3(0f, 0f, 0), Quaternion.identity); //创建云朵对象
        SoundManager.instance.StartSePlayer(gameObject, 32); //播放雷声
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < 20; i++) //20轮循环
        {
            yield return new WaitForSeconds(0.25f);
            //创建20个闪电对象
            pool.Spawn("SC_shandian_luolei", new Vector3(Random.Range(-2.5f, 7f), 0, -2), Quaternion.identity);
            SoundManager.instance.PlayOneShot(33);
        }
        SoundManager.instance.StopSePlayer(gameObject); //结束播放
        SuperComboEnd();
        black.SetTrigger("close"); //黑幕退出

        isPlaying = false;
    }
    /// <summary>
    /// Shijian的触发效果:时间停止
    /// </summary>
    /// <returns></returns>
    public IEnumerator Shijian()
    {
        CustomCount.instance.setType("使用时间停止");
        CountlyManager.Emit("使用时间停止", 1);

        black.SetTrigger("open");
        yield return new WaitForSeconds(2f);
        pool.Spawn("SC_shijiantingzhi_biao", new Vector3(0, 0, 1), Quaternion.identity);
        SoundManager.instance.PlayOneShot(34);
        yield return new WaitForSeconds(2f);
        // The time stop starts 4 s after the call and lasts 5 s. The pause calls and the resume
        // calls below must stay paired, or the background, player or enemies stay frozen.
        ParameterManager.isTimeStop = true; //使全局时间停止
        BackgroundController.ToPause();
        PlayerController.ToPause();
        EnemyData.ToPuase();
        yield return new WaitForSeconds(5f);
        ParameterManager.isTimeStop = false; //解除全局时间停止
        BackgroundController.ToResume();
        PlayerController.ToResume();
        EnemyData.ToResume();
        SuperComboEnd();
        black.SetTrigger("close");

        isPlaying = false;
    }
    /// <summary>
    /// Shitupao的触发效果:使徒炮
    /// </summary>
    /// <returns></returns>
    public IEnumerator Shitupao()
    {
        CustomCount.instance.setType("使用使徒炮");
        CountlyManager.Emit("使用使徒炮", 1);

        black.SetTrigger("open");
        yield return new WaitForSeconds(2f);
        // The charge effect appears 1.13 to the right of the cannon object o, which exists only
        // when a super combo was chosen at Start.
        pool.Spawn("SC_shitupao_juqi", new Vector3(o.transform.position.x + 1.13f, o.transform.position.y, o.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(1.5f);
        // Five blasts follow at ParameterManager.blank_Pos, one second apart; with all the waits
        // the whole sequence takes 9.5 s.
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(1);
            pool.Spawn("SC_shitupao_baozha", ParameterManager.blank_Pos, Quaternion.identity);
        }
        yield return new WaitForSeconds(1f);
        SuperComboEnd();
        black.SetTrigger("close");

        isPlaying = false;
    }
}
