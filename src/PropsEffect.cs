/*
 * Counts down a per-frame lifetime for a dropped item's sprite, blinks its alpha near the end, and
 * destroys the object when the count reaches zero.
 */
using UnityEngine;
/// <summary>
/// 掉落物品特效
/// 包括闪烁、上下运动
/// 为了保证性能，配合动画运行
/// </summary>
public class PropsEffect : MonoBehaviour {
    private SpriteRenderer sp;
    private Animation anim;
    /// <summary>
    /// 特效存活时间
    /// </summary>
    public int liveTime = 500;
    /// <summary>
    /// 开始执行特效处理时间
    /// </summary>
    int effectTriggerTime = 400;
    /// <summary>
    /// 控制透明与非透明状态
    /// </summary>
    bool effectFlag = true;
    /// <summary>
    /// 时间间隔
    /// </summary>
    int effectInterval = 80;

    void Start()
    {
        // Adds 0 to 50 frames, so with the default the lifetime runs from 500 to 550 frames.
        liveTime += (int)(100*(Random.Range(0.5f,1f)-0.5f));
        sp = transform.GetComponent<SpriteRenderer>();
        anim = transform.GetComponent<Animation>();
    }

    void Update() {
        // The count drops once per frame, not per second, so real lifetime depends on frame rate.
        liveTime--;
        if (liveTime < effectTriggerTime) { 
            //开始特效
            if (effectFlag) { 
                // Below 400, alpha falls from 79/80 to 0 over one 80-frame interval and rises back
                // to 1 over the next, because the flag flips at each multiple of 80.
                sp.color = new Color(sp.color.r,sp.color.g,sp.color.b,(liveTime % effectInterval) / (effectInterval*1f));
            } else {
                sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, (effectInterval - (liveTime % effectInterval)) / (effectInterval * 1f));
            }
            if (liveTime%effectInterval == 0) {
                effectFlag = !effectFlag;
            }
        }
        if (liveTime == 0) {
            DestroyImmediate(transform.gameObject);
        }
    }
}
