/*
 * Shows a floating score number that scales up, rises and fades, then returns to the pool. Play
 * places the object and starts Loop, which each frame reads three AnimationCurves by elapsed time.
 * The longest curve sets the total duration, after which GameObjectPoolMgr takes the object back.
 */
using UnityEngine;
using System.Collections;

public class UIWinScoreObj : MonoBehaviour
{
    Transform myTransform;
    public tk2dTextMesh tk2dText;


    /// <summary>
    /// Rises 40 units over 3 seconds.
    /// </summary>
    public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(3, 40));
    /// <summary>
    /// Opacity stays 1 until 1 second, then falls to 0 at 3 seconds.
    /// </summary>
    public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1, 1), new Keyframe(3, 0));
    /// <summary>
    /// Grows from 0 to full size in the first 0.25 seconds.
    /// </summary>
    public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 1));

	// Use this for initialization
	void Awake () 
    {
        myTransform = this.transform;
	}

    public void Play(Vector3 pos, int score)
    {
        // Keeps the object's own z so pooled objects stay in their depth layer.
        myTransform.position = new Vector3(pos.x, pos.y, myTransform.position.z);
        tk2dText.text = score.ToString();
        StartCoroutine("Loop", pos);
    }
	
    IEnumerator Loop(Vector3 pos)
    {
        Keyframe[] offsets = offsetCurve.keys;
        Keyframe[] alphas = alphaCurve.keys;
        Keyframe[] scales = scaleCurve.keys;

        float offsetEnd = offsets[offsets.Length-1].time;
        float alphaEnd = alphas[alphas.Length-1].time;
        float scalesEnd = scales[scales.Length - 1].time;
        // Runs until the last key of the longest curve; with the default curves that is max(0.25,
        // 3, 3) = 3 seconds.
        float totalEnd = Mathf.Max(scalesEnd, Mathf.Max(offsetEnd, alphaEnd));

        //重置局部坐标
        tk2dText.transform.position = new Vector3(0, 0, tk2dText.transform.position.z);
    
        float countTime = 0;
        while (true)
        {
            // Curves are read by seconds since Play, so frame rate does not change the animation
            // length.
            countTime += Time.deltaTime;

            Color color = tk2dText.color;
            // Only alpha changes; the text color stays the same.
            color.a = alphaCurve.Evaluate(countTime);
            tk2dText.color = color;

            Vector3 temPos = pos;
            // Moves the text object rather than the root, measured from the Play position; at 1.5
            // seconds the default curve gives about 20 units.
            temPos.y = pos.y + offsetCurve.Evaluate(countTime);
            tk2dText.transform.position = new Vector3(temPos.x, temPos.y, tk2dText.transform.position.z);

            //需控制大小
            Vector3 temScale = myTransform.localScale;
            // Scales the root on x and y only; z scale stays as it is.
            temScale.x = scaleCurve.Evaluate(countTime);
            temScale.y = scaleCurve.Evaluate(countTime);
            myTransform.localScale = temScale;
            
            // Recycles on the frame the time passes the end, then breaks so the pooled object is
            // not touched again.
            if (countTime >= totalEnd)
            {
                GameObjectPoolMgr.Instance.ScoreRecycling(this);
                break;
            }
            yield return null;
        }
    }
}
