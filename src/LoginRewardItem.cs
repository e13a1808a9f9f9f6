/*
 * Shows one day of the login reward list, with text from the configured reward table and a marker
 * for whether that day is claimed, claimable or not yet reached. The claim button only sends a
 * server request.
 */
using UnityEngine;


public class LoginRewardItem : MonoBehaviour
{
    [SerializeField]
    UILabel titleLabel;
    [SerializeField]
    UILabel numLabel;
    [SerializeField]
    GameObject canGetObj;
    [SerializeField]
    GameObject haveGetObj;
    [SerializeField]
    GameObject DisableGetObj;

    /// <summary>
    /// day is both the dictionary key and the position compared with LoginRewardNum. For example,
    /// with LoginRewardNum 2, days 0 and 1 show as claimed, day 2 follows LoginRewardState, and day
    /// 3 onward shows as disabled.
    /// </summary>
    public void Initialize(int day)
    {
        titleLabel.text = GameConfigure.Instance.loginRewardDic[day].m_des;
        numLabel.text = GameConfigure.Instance.loginRewardDic[day].m_num.ToString();

        canGetObj.SetActive(true);
        if (FishGameApp.Instance.DataCenter.LoginRewardNum == day)
        {
            if (FishGameApp.Instance.DataCenter.LoginRewardState != NetPlayerData.Type.HaveGet)
            {
                haveGetObj.SetActive(false);
                DisableGetObj.SetActive(false);
            }
            else if (FishGameApp.Instance.DataCenter.LoginRewardState == NetPlayerData.Type.HaveGet)
            {
                haveGetObj.SetActive(true);
                DisableGetObj.SetActive(false);
            }
        }
        else if (day < FishGameApp.Instance.DataCenter.LoginRewardNum)
        {
            haveGetObj.SetActive(true);
            DisableGetObj.SetActive(false);
        }
        else
        {
            haveGetObj.SetActive(false);
            DisableGetObj.SetActive(true);
        }
    }

    public void OnClickGetReward()
    {
        NetLogicFunc.RequestLoginReward();
        AudioController.Play("UIClick");
    }
}
