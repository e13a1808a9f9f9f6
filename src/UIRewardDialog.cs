/*
 * Shows a reward message from a persistent, lazily created prefab. Show raises a blocking object,
 * disables the button, and grows the reward panel from zero scale with a TweenScale and a sound.
 * RewardData is a plain field holder with no logic here.
 */
using UnityEngine;

public class UIRewardDialog : MonoBehaviour
{
    private static UIRewardDialog instance;

    [SerializeField]
    private UILabel m_label;

    [SerializeField]
    private GameObject rewardObj;

    [SerializeField]
    private GameObject blockObj;

    [SerializeField]
    private UIButton btn;

    public static UIRewardDialog Instance
    {
        get
        {
            if (instance == null)
            {
                var obj = (GameObject)Instantiate(Resources.Load("UI-Prefab/UI Root-RewardTip"));
                instance = obj.GetComponent<UIRewardDialog>();
            }
            return instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Show(string content)
    {
        blockObj.SetActive(true);
        // The button comes back only through OnTweenFinished, so that must be called when the
        // tween ends or the dialog cannot be closed.
        btn.enabled = false;
        rewardObj.transform.localScale = Vector3.zero;
        m_label.text = content;
        // Calling ResetToBeginning before PlayForward replays the grow animation from its start on
        // every Show.
        rewardObj.GetComponent<TweenScale>().ResetToBeginning();
        rewardObj.GetComponent<TweenScale>().PlayForward();
        AudioController.Play("RewardSound");
    }

    public void OnTweenFinished()
    {
        btn.enabled = true;
    }

    public void OnClickClose()
    {
        blockObj.SetActive(false);
        rewardObj.transform.localScale = new Vector3(0, 0, 1);
        AudioController.Play("UIClick");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
        }
    }
}


public class RewardData
{
    public int index;
    public int num;
    public float fTime;
    public string icon;
}
