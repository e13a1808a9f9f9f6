/*
 * Scales the active children of this object by how far the watched scroll view has moved from a
 * fixed center object, keeping each scale between minScale and maxScale. Init must run first: it
 * caches the transform, the center x and the distance range, and derives the per-unit scaling
 * step. Until then DoDragToScale returns early. Update polls the scroll view's local x every frame
 * and reruns the scaling only when that value changed.
 */
using UnityEngine;

public class DragToScale : MonoBehaviour
{
    /// <summary>
    /// Last scroll view local x seen by Update; any change from it triggers DoDragToScale.
    /// </summary>
    private float mScrollViewLocalPosition;
    /// <summary>
    /// 放大系数
    /// </summary>
    float scaling = 0.002f;
    /// <summary>
    /// -1 marks Init as not yet run, and DoDragToScale returns early while it holds.
    /// </summary>
    float itweenDistance = -1;
    /// <summary>
    /// -10000 is the other not-initialised marker checked by DoDragToScale.
    /// </summary>
    float gamecenterX = -10000;
    float mScrollViewX = -1;
    float lastItemX = -1;
    float sqrDist = -1;


    [SerializeField]
    private UIScrollView mScrollView;


    [SerializeField]
    private GameObject gamecenter;
    private Transform trans;
    /// <summary>
    /// 最大比例
    /// </summary>
    [SerializeField]
    private float maxScale = 1.2f;
    /// <summary>
    /// 最小比例
    /// </summary>
    public float minScale = 0.8f;

    public void Init(float distance)
    {
        trans = this.transform;
        itweenDistance = distance;
        gamecenterX = gamecenter.transform.localPosition.x;
        // Rounds the scale change per unit of distance up to the next 0.001, so scale reaches
        // minScale within itweenDistance; e.g. max 1.2, min 0.8, distance 200 gives
        // floor(0.4*1000/200)=2, +1, so 0.003, and an exact quotient still gets the extra step.
        scaling = (Mathf.FloorToInt(((maxScale - minScale) * 1000 / itweenDistance)) + 1) * 0.001f;

    }



    void Update()
    {
        //监听移动
        if (mScrollViewLocalPosition != mScrollView.gameObject.transform.localPosition.x)
        {
            mScrollViewLocalPosition = mScrollView.gameObject.transform.localPosition.x;
            DoDragToScale();
        }
    }
    public void DoDragToScale()
    {
        // Nothing is scaled until Init has set the transform, center x and distance, or when there
        // are no children.
        if (trans == null || trans.childCount == 0 || gamecenterX == -10000 || itweenDistance == -1)
        {
            return;
        }
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            mScrollViewX = mScrollView.gameObject.transform.localPosition.x;
            // Taken from the last child by index, whether or not that child is active.
            lastItemX = trans.GetChild(trans.childCount - 1).localPosition.x;
            //获取改变值
            sqrDist = Mathf.Abs(mScrollViewX - gamecenterX) - child.localPosition.x;
            //大到小
            if (0f < sqrDist && sqrDist < itweenDistance)
            {
                // A child already above maxScale skips this branch and, since sqrDist is positive,
                // keeps its scale.
                if (child.localScale.x <= maxScale)
                {
                    // The same position test guards all three branches: scales change only while
                    // the scroll view is left of the center or past the last item's x.
                    if (mScrollViewX - gamecenterX < 0 || mScrollViewX > lastItemX)
                    {
                        // Positive sqrDist shrinks linearly from maxScale, then the result is
                        // clamped to the range.
                        child.localScale = new Vector3(maxScale - scaling * sqrDist, maxScale - scaling * sqrDist, 1f);
                        if (child.localScale.x > maxScale)
                        {
                            child.localScale = new Vector3(maxScale, maxScale, 1f);
                        }
                        else if (child.localScale.x < minScale)
                        {
                            child.localScale = new Vector3(minScale, minScale, 1f);
                        }
                        continue;
                    }
                }
            }
            //小到大
            if (-itweenDistance < sqrDist && sqrDist < 0f)
            {
                if (child.localScale.x >= minScale)
                {
                    if (mScrollViewX - gamecenterX < 0 || mScrollViewX > lastItemX)
                    {
                        // sqrDist is negative here, so this also shrinks from maxScale and can
                        // never exceed it; only the lower clamp is needed.
                        child.localScale = new Vector3(maxScale + scaling * sqrDist, maxScale + scaling * sqrDist, 1f);
                        if (child.localScale.x < minScale)
                        {
                            child.localScale = new Vector3(minScale, minScale, 1f);
                        }
                        continue;
                    }
                }

            }
            // Children outside the band in either direction are set straight to minScale.
            if (sqrDist < -itweenDistance * 1 || sqrDist > itweenDistance * 1)
            {
                if (mScrollViewX - gamecenterX < 0 || mScrollViewX > lastItemX)
                {
                    child.localScale = new Vector3(minScale, minScale, 1f);
                }
            }
        }
    }
}
