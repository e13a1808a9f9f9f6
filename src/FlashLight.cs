/*
 * Stretches a pooled light between two points and returns it to GameObjectPoolMgr after a delay.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 闪电效果: 从 from 连到 to, 显示 time 秒后回收到对象池
/// </summary>
public class FlashLight : MonoBehaviour
{
    public Vector3 m_from;
    public Vector3 m_to;

    public void Play(float time, Vector3 from, Vector3 to)
    {
        m_from = from;
        m_to = to;
        // 放在两点中间, 横向拉长到两点的距离
        transform.position = (from + to) * 0.5f;
        transform.localScale = new Vector3(Vector3.Distance(from, to), 1f, 1f);
        // Rotates the light to the from-to direction in degrees: from (0,0) to (1,1) gives 45.
        transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(to.y - from.y, to.x - from.x) * 180f / Mathf.PI);
        // Stopping first means a replay restarts the delay instead of adding a second recycle.
        StopCoroutine("Recycle");
        StartCoroutine("Recycle", time);
    }

    IEnumerator Recycle(float time)
    {
        yield return new WaitForSeconds(time);
        GameObjectPoolMgr.Instance.LightRecycling(this);
    }
}
