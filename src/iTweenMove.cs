/*
 * Moves its object along a path buffered by PathInfoBuffer, after an optional start delay, turning
 * it about z to face the direction of travel. Init must run before playback: it loads the samples
 * and length for pathName and applies random jitter to offset and range_speed, while the setters
 * configure the component beforehand. Each frame the step is deltaTime times speedCurve at the
 * elapsed time times (speed_factor + range_speed); UniformSpeed walks the samples by that
 * distance, while Other advances a 0..1 fraction by distance over path length. A non-looping run
 * stops and calls endCallback once.
 */
using UnityEngine;

/// <summary>
/// 移动特效
/// </summary>
public class iTweenMove : MonoBehaviour
{
    #region 参数
    public enum SpeedType
    {
        UniformSpeed, // 匀速。
        Other       // 模拟有加速度的效果。
    }

    [SerializeField]
    private string pathName;                // itween使用的pathName

    private Vector3[] tweenPath;            // 路径

    private float pathLength;               // 路径的长度

    private int curIndex;                   // 当前所走到路径中的索引

    private float countTime;                // 计数器

    private float precentOfFnishPath;       // 完成了的路径的百分比

    [SerializeField]
    private AnimationCurve speedCurve;      // 使用AnimationCurve曲线来调节动画的规则的速度

    [SerializeField]
    private float speed_factor = 1f;           // 基础的移动速度

    [SerializeField]
    private float range_speed;              // 速度的幅度

    [SerializeField]
    private Vector3 offset;                 // 位置偏移

    [SerializeField]
    private bool bIsPlaying;                // 是否播放

    [SerializeField]
    private bool bLoop;                     // 是否循环

    [SerializeField]
    private SpeedType moveState;            // 模拟有加速度的效果。

    [SerializeField]
    private float fDelayTime = 1f;             // 延迟出现时间。

    public delegate void EndCallback(iTweenMove move);       // 动画结束的回调函数

    /// <summary>
    /// Invoked with this component when a non-looping run reaches the end of its path.
    /// </summary>
    public EndCallback endCallback;                         // 回调函数

    private Transform myTransform;
    #endregion

    #region 可调用函数
    void Awake()
    {
        // 缓存transform
        myTransform = transform;
    }

    // 初始化函数
    public void Init()
    {
        countTime = 0f;

        precentOfFnishPath = 0f;

        curIndex = 0;

        if (moveState == SpeedType.UniformSpeed)
        {
            tweenPath = PathInfoBuffer.Instance.GetPath(pathName);
        }
        else
        {
            tweenPath = PathInfoBuffer.Instance.GetPath(pathName);
        }

        // A name with no buffered samples switches playback off, so Update returns before indexing
        // tweenPath.
        if (tweenPath == null)
        {
            bIsPlaying = false;
        }

        // 拉开轨迹
        offset.x = Random.Range(-offset.x, offset.x);
        // offset.x and offset.y, and range_speed below, are each redrawn from plus or minus their
        // current value, so calling Init again draws from the previous result rather than the
        // configured one.
        offset.y = Random.Range(-offset.y, offset.y);
        transform.position += offset;

        // 选化速度
        range_speed = Random.Range(-range_speed, range_speed);

        pathLength = PathInfoBuffer.Instance.GetPathLength(pathName);
    }

    // 设置动画是否循环
    public void SetLoopState(bool bLoop)
    {
        this.bLoop = bLoop;
    }

    // 设置速度曲线
    public void SetAnimationCurve(AnimationCurve curve)
    {
        speedCurve = curve;
    }

    // 设置速度
    public void SetSpeedFactor(float factor)
    {
        speed_factor = factor;
    }

    public void SetSpeedRang(float range_speed)
    {
        this.range_speed = range_speed;
    }

    public void SetDelayTime(float delayTime)
    {
        fDelayTime = delayTime;
    }

    public void SetPositionOffset(Vector3 offset)
    {
        offset.z = 0f;
        this.offset = offset;
    }

    public void SetSpeedType(SpeedType type)
    {
        moveState = type;
    }

    public void SetTweenPathName(string pathName)
    {
        this.pathName = pathName;
    }

    public void SetPlayingState(bool bPlay)
    {
        this.bIsPlaying = bPlay;
    }

    public void AddSpeedFactor(float extar)
    {
        speed_factor += extar;
    }
    #endregion

    #region 内部函数
    void Update()
    {
        if (!bIsPlaying)
            return;

        // The delay counts down only while playing; the frame on which it runs out still moves
        // nothing.
        if (fDelayTime > 0f)
        {
            fDelayTime -= Time.deltaTime;
            return;
        }

        // 匀速运动特效
        if (moveState == SpeedType.UniformSpeed)
        {
            // Example step: deltaTime 0.02, curve value 1, speed_factor 1 and range_speed 0.5 give
            // 0.02 * 1 * 1.5 = 0.03 units.
            countTime += Time.deltaTime;

            // 通过AnimationCurve控制distance
            float distance = Time.deltaTime * (speedCurve.Evaluate(countTime) * (speed_factor + range_speed));

            float tempLength = 0;
            
            // 计算要走的距离
            if (curIndex == 0)
                myTransform.position = tweenPath[0] + offset;
            // At index 0 the object is first snapped to the first sample plus offset. The loop
            // sums distances from the current position through successive samples and stops at the
            // first sample whose running total reaches the step; if none does, curIndex becomes
            // the last sample.
            for (int i = curIndex, j = tweenPath.Length; i < j; i++)
            {
                if (i == curIndex)
                {
                    tempLength += Vector3.Distance(myTransform.position, tweenPath[i] + offset);
                }
                else
                {
                    tempLength += Vector3.Distance(tweenPath[i - 1] + offset, tweenPath[i] + offset);
                }
                
                if (tempLength < distance)
                {
                    // （如果是最后一段的话，）之前的所有路径都已经走完了
                    if (i == tweenPath.Length - 1)
                    {
                        curIndex = i;
                    }
                    // 如果没有到最后一段，中间所有的路径都已走完
                    continue;
                }
                
                curIndex = i;
                break;
            }

            // 计算移动向量
            Vector3 oldPos = myTransform.position;

            // MoveTowards never overshoots the chosen sample, so a step longer than the remaining
            // path stops at the end.
            Vector3 newPos = Vector3.MoveTowards(myTransform.position,
                                    tweenPath[curIndex] + offset,
                                    distance);
            Vector3 moveVector = newPos - oldPos;
            // The angle from +Y is unsigned, so it is negated when moving right, turning the
            // object clockwise to face its motion.
            float zEuler = Vector3.Angle(moveVector, new Vector3(0f, 1f, 0f));
            if (newPos.x > oldPos.x)
                zEuler *= -1f;
            myTransform.localEulerAngles = new Vector3(0f, 0f, zEuler);

            myTransform.position = newPos;
         
            // 当播放完了 
            if (curIndex == tweenPath.Length - 1)
            {
                if (bLoop)
                {
                    // Returning to index 0 makes the next frame snap back to the path start.
                    curIndex = 0;
                }
                else
                {
                    bIsPlaying = false;
                    if (endCallback != null)
                    {
                        endCallback(this);
                    }
                }
            }
        }
        else if (moveState == SpeedType.Other)
        {
            countTime += Time.deltaTime;
            float distance = Time.deltaTime * (speedCurve.Evaluate(countTime) * (speed_factor + range_speed));

            // e.g. a 0.03 step on a 6-unit path adds 0.005.
            precentOfFnishPath += distance / pathLength;

            // Looping restarts at the beginning this same frame; otherwise the callback fires
            // before this frame's final move, which GetPointOnPath clamps to the last sample.
            if (precentOfFnishPath >= 1f)
            {
                if (bLoop)
                {
                    precentOfFnishPath = 0f;
                }
                else
                {
                    // 模式结束
                    bIsPlaying = false;
                    if (endCallback != null)
                    {
                        endCallback(this);
                    }
                }
            }

            // The sample count passed must match the buffer length, which is 8000 only while
            // PathInfoBuffer.samplePrecision keeps that value.
            Vector3 nextPoint = PathInfoBuffer.Instance.GetPointOnPath(tweenPath, 8000, precentOfFnishPath);

            // Rotation is left unchanged on frames without movement, where the direction is
            // undefined.
            if ((nextPoint + offset) != myTransform.position)
            {
                Vector3 nextVec = nextPoint - myTransform.position + offset;
                float zEuler = Vector3.Angle(nextVec, new Vector3(0f, 1f, 0f));
                if (myTransform.position.x < (offset.x + nextPoint.x))
                    zEuler *= -1f;
                myTransform.localEulerAngles = new Vector3(0f, 0f, zEuler);
            }

            myTransform.position = nextPoint + offset;
        }
    }
    #endregion
}
