/*
 * Runs a speed-up skill with a shared countdown: StartSpeedUp sets SpeedFactor to 0.55 and starts
 * a 30-second timer, Loop restores the factor to 1 after the first 15 seconds and hides the
 * overlay when the rest runs out. A new start is refused until both phases end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSkillSpeed : MonoBehaviour
{
    [SerializeField]
    private UISprite block;

    private float remainTime;   //剩余时间

    private readonly float CD = 15;
    private readonly float SkillTime = 15;
    private float speedFactor = 1f;

    public float SpeedFactor
    {
        get
        {
            return speedFactor;
        }
        set
        {
            speedFactor = value;
        }
    }
    void Start()
    {
        SpeedFactor = 1f;
        remainTime = 0;
        block.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resetting here means a re-enabled component starts ready, with the factor at 1 and the
    /// overlay hidden.
    /// </summary>
    void OnEnable()
    {
        SpeedFactor = 1f;
        remainTime = 0;
        block.gameObject.SetActive(false);
    }

    IEnumerator Loop()
    {
        while (true)
        {
            remainTime -= Time.deltaTime;
            // Fill is the remaining share of the full 30 seconds: 10 seconds after a start,
            // remainTime is 20, fill is about 0.67 and the factor is still 0.55.
            block.fillAmount = remainTime / (CD + SkillTime);

            if (remainTime <= CD)
            {
                SpeedFactor = 1;
            }
            if (remainTime <= 0)
            {
                block.gameObject.SetActive(false);
                yield break;
            }
            yield return 0;
        }
    }

    public void StartSpeedUp()
    {
        // Both checks must pass, so a SpeedFactor changed from outside also blocks a new start.
        if (remainTime <= 0 && speedFactor == 1f)
        {
            block.gameObject.SetActive(true);
            SpeedFactor = 0.55f;
            remainTime = CD + SkillTime;
            StartCoroutine(Loop());
        }
    }

    public void OnClickSkillBtn()
    {
        StartSpeedUp();
        AudioController.Play("UIClick");
    }
}
