/*
 * Fades a UISprite's alpha from startAlpha to endAlpha over time seconds each time Play is called,
 * and sets a starting alpha whenever the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class UISpriteAlphaAnimation : MonoBehaviour {
    public float startAlpha = 1.0f;
    public float endAlpha;
    public float time = 0.175f;

    public bool startVisable = false;

    UISprite sprite = null;
    float countTime = 0.0f;

    void OnEnable()
    {
        // Awake runs before OnEnable, so sprite is already cached here; with startVisable false
        // the sprite starts fully transparent.
        if (startVisable)
        {
            Color theTempColor = sprite.color;
            theTempColor.a = startAlpha;
            sprite.color = theTempColor;
        }
        else
        {
            Color theTempColor = sprite.color;
            theTempColor.a = 0f;
            sprite.color = theTempColor;
        }
    }

    void Awake () {
        sprite = transform.GetComponent<UISprite>();
    }

    public void Play()
    {
        if (sprite == null)
            return;

        Color theTempColor = sprite.color;
        theTempColor.a = startAlpha;
        sprite.color = theTempColor;

        // Started by name so it can also be stopped by name; calling Play again while a fade runs
        // stops that one and starts the fade over.
        StopCoroutine("DoLoic");
        countTime = 0f;
        StartCoroutine("DoLoic");
    }

    IEnumerator DoLoic()
    {
        while (true)
        {
            countTime += Time.deltaTime;

            Color temp = sprite.color;
            // Mathf.Lerp clamps, so the last frame lands on endAlpha; fading 1 to 0 over 0.175 s,
            // 0.1 s in gives alpha ≈ 0.43.
            temp.a = Mathf.Lerp(startAlpha, endAlpha, (countTime / time));
            sprite.color = temp;

            yield return null;

            if ((countTime / time) >= 1f)
            {
                countTime = 0f;
                break;
            }
        }
    }
}
