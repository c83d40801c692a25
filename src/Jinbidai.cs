/*
 * A bag that pays out pooled gold coins. Awake splits goldNum into hundreds, tens and units. A 2D
 * collision plays the dakai animation; when that animation's Spine event arrives, the glint is
 * shown and the Gold coroutine spawns that many GoldL, GoldM and GoldS coins one at a time, then
 * hides the bag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Spine;

public class Jinbidai : MonoBehaviour
{
    //---------------------------------属性-------------------------------------
    public int goldNum;
    public Transform pos;
    public GameObject shanguang;

    SkeletonAnimation anim;
    PathologicalGames.SpawnPool goldPool;
    Vector3 _Pos;
    bool isFirst;
    int[] goldsNum;
    int[] _GoldNum;

    //-----------------------------方法-----------------------------------------
    void Awake()
    {
        // Computed only once, from the inspector value: 345 gives [3, 4, 5], and 1234 gives [12,
        // 3, 4], because the hundreds slot takes everything above 99.
        goldsNum = new int[3];
        goldsNum[0] = goldNum / 100;
        goldsNum[1] = (goldNum - goldsNum[0] * 100) / 10;
        goldsNum[2] = goldNum - goldsNum[0] * 100 - goldsNum[1] * 10;
        isFirst = false;
    }

    void Start()
    {
        goldPool = ParameterManager.goldPool;
        anim = GetComponentInChildren<SkeletonAnimation>();
        anim.state.Event += new Spine.AnimationState.EventDelegate(Spine_Event);
    }

    void OnEnable()
    {
        // Fresh counters on each enable, so a reused bag pays out its full amount again.
        _GoldNum = new int[3];
        // Skipped on the first enable, which happens before Start has assigned anim; later enables
        // reset the animation and hide the glint.
        if (isFirst)
        {
            anim.state.SetAnimation(0, "budong", false);
            shanguang.SetActive(false);
        }
        isFirst = true;
        this.rigidbody2D.isKinematic = true;
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {

        anim.state.SetAnimation(0, "dakai", false);
    }

    IEnumerator Gold()
    {
        _Pos = pos.position;
        _Pos.y++;
        // Spawns one coin per pass, largest first, 0.1 seconds apart, one unit above pos; for 345
        // that is 12 coins, followed by a 2 second wait before the bag is deactivated.
        if (_GoldNum[0] < goldsNum[0])
        {
            goldPool.Spawn("GoldL", _Pos, Quaternion.identity);
            _GoldNum[0]++;
        }
        else if (_GoldNum[1] < goldsNum[1])
        {
            goldPool.Spawn("GoldM", _Pos, Quaternion.identity);
            _GoldNum[1]++;
        }
        else if (_GoldNum[2] < goldsNum[2])
        {
            goldPool.Spawn("GoldS", _Pos, Quaternion.identity);
            _GoldNum[2]++;
        }
        else
        {
            yield return new WaitForSeconds(2);
            gameObject.SetActive(false);
            StopCoroutine(Gold());
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(Gold());
    }

    private void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (state.ToString().Equals("dakai"))
        {
            shanguang.SetActive(true);
            StartCoroutine(Gold());
        }
    }
}
