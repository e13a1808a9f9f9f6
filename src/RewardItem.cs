/*
 * One reward slot: shows its icon and amount, and by RewardState either a claim button or a text
 * label. Init stores the data and state and refreshes the view, and Start refreshes it too.
 * OnClickReward only sends a claim request and plays a click; it does not change m_state itself.
 */
using static SC_Protocol;
using UnityEngine;

/// <summary>
/// 领取奖励道具
/// </summary>
public class RewardItem : MonoBehaviour
{

    [SerializeField]
    private GameObject labelObj;

    [SerializeField]
    private GameObject btnObj;

    [SerializeField]
    private UILabel label;

    [SerializeField]
    private UILabel valueLabel;

    [SerializeField]
    private UISprite icon;

    private RewardData data;

    /// <summary>
    /// Public so the owning screen can switch a slot to CanGet and then call RefeshObjVisable.
    /// </summary>
    public RewardState m_state;

    private void Start()
    {
        RefeshObjVisable();
    }

    public void Init(RewardData data, RewardState state)
    {
        this.data = data;
        m_state = state;
        icon.spriteName = data.icon;
        valueLabel.text = data.num.ToString();
        RefeshObjVisable();
    }

    private void SetText(string text)
    {
        label.text = text;
    }

    public void RefeshObjVisable()
    {
        if (m_state == RewardState.CanGet)
        {
            labelObj.SetActive(false);
            btnObj.SetActive(true);
        }
        else if (m_state == RewardState.UnGet)
        {
            // The UnGet text embeds data.num, so Init must have set data before this state is
            // shown.
            label.text = UICommon.LocalizationStringFormat("UI_GetCoinInfo", data.num);
            labelObj.SetActive(true);
            btnObj.SetActive(false);
        }
        else if (m_state == RewardState.HaveGet)
        {
            label.text = UICommon.GetString("UI_HaveGotCoin");
            labelObj.SetActive(true);
            btnObj.SetActive(false);
        }
    }

    public void OnClickReward()
    {
        NetLogicFunc.RequestReward();
        AudioController.Play("UIClick");
    }
}
