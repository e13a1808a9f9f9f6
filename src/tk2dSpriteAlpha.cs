/*
 * Play restarts a per-frame coroutine that moves the sprite's alpha from startAlpha to endAlpha
 * over time seconds and leaves the other color channels as they are. If the object has no
 * tk2dBaseSprite, Play does nothing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// tk2d 精灵的透明度渐变 (鱼死后淡出), 与 UISpriteAlphaAnimation 同样的做法
/// </summary>
public class tk2dSpriteAlpha : MonoBehaviour
{
    public float startAlpha = 1.0f;
    public float endAlpha;
    public float time = 0.5f;

    tk2dBaseSprite sprite = null;

    void Awake()
    {
        sprite = transform.GetComponent<tk2dBaseSprite>();
    }

    public void Play()
    {
        if (sprite == null)
            return;
        StopCoroutine("DoAlpha");
        StartCoroutine("DoAlpha");
    }

    IEnumerator DoAlpha()
    {
        float countTime = 0f;
        while (true)
        {
            countTime += Time.deltaTime;
            Color temp = sprite.color;
            // Mathf.Lerp clamps its fraction to 1, so the last frame lands exactly on endAlpha
            // even when countTime overshoots.
            temp.a = Mathf.Lerp(startAlpha, endAlpha, countTime / time);
            sprite.color = temp;
            if (countTime >= time)
                yield break;
            yield return null;
        }
    }
}
