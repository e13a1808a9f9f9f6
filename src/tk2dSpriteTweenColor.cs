/*
 * Play restarts a coroutine that shows hitColor and fades back, over time seconds, to the color
 * captured in Awake, then ends exactly on that color. Later changes to the sprite's color are
 * overwritten.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 鱼被打中时 tk2d 精灵闪一下颜色, 再渐变回原来的颜色
/// </summary>
public class tk2dSpriteTweenColor : MonoBehaviour
{
    public Color hitColor = new Color(1f, 0.3f, 0.3f, 1f);
    public float time = 0.3f;

    tk2dBaseSprite sprite = null;
    Color normalColor;

    void Awake()
    {
        sprite = transform.GetComponent<tk2dBaseSprite>();
        if (sprite != null)
            normalColor = sprite.color;
    }

    public void Play()
    {
        if (sprite == null)
            return;
        // Stopping the running fade first makes a new hit restart the flash from hitColor, so two
        // fades never run at once.
        StopCoroutine("DoColor");
        StartCoroutine("DoColor");
    }

    IEnumerator DoColor()
    {
        float countTime = 0f;
        while (countTime < time)
        {
            sprite.color = Color.Lerp(hitColor, normalColor, countTime / time);
            countTime += Time.deltaTime;
            yield return null;
        }
        sprite.color = normalColor;
    }
}
