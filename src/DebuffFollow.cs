/*
 * Keeps a pooled effect on an enemy. SetTarget puts it in place at once, and LateUpdate then
 * copies the target's position every frame. Following stops when the target goes inactive, when
 * the effect is disabled, or when Despawn returns the effect to the buff pool.
 */
using UnityEngine;

/// <summary>
/// Debuff特效（着火、冰冻、魔女冲能、魔女集中）跟随敌人。特效由EnemyData从Buff池生成，
/// SetTarget后每帧移到目标的位置；Despawn停止跟随并回收到Buff池。
/// </summary>
public class DebuffFollow : MonoBehaviour {

    //跟随的目标
    private Transform target;
    private Transform me;

    void Awake() {
        me = transform;
    }

    //设置跟随的目标
    public void SetTarget(Transform target) {
        this.target = target;
        me.position = target.position;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the effect lands where the enemy moved this frame and
    /// does not trail a frame behind.
    /// </summary>
    void LateUpdate() {
        if (target != null) {
            // 目标被回收（不再激活）时停止跟随，特效留在原地等待自身回收
            if (target.gameObject.activeInHierarchy) {
                me.position = target.position;
            }
            else {
                target = null;
            }
        }
    }

    //回收时不再跟随，以免下次生成时跟随旧目标
    void OnDisable() {
        target = null;
    }

    //停止跟随，回收到Buff池
    public void Despawn() {
        target = null;
        ParameterManager.buffPool.Despawn(me);
    }
}
