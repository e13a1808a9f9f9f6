/*
 * Reward screen listing the entries of GameConfigure's rewardInfoDic. Init rebuilds one RewardItem
 * per entry and sets each state from PlayerAwardNum (rewards already claimed) and
 * AwardTotleSeconds (the countdown). The Loop coroutine decrements the countdown once a second
 * while logged in and connected; at zero it switches the next slot to CanGet. Refesh is subscribed
 * to reward results only while enabled, and a success rebuilds the list and restarts the countdown
 * below five claims. It also plays the tip animation and shows a dialog.
 */
using System.Collections;
using static SC_Protocol;
using UnityEngine;

/// <summary>
/// UIReward
/// </summary>
public class UIReward : UIState
{
    /// <summary>
    /// Screen switched to by OnClickClose; being static, it is shared and can be set before
    /// opening.
    /// </summary>
    public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;

    [SerializeField]
    private UIItemStorageDerive itemStorage;

    [SerializeField]
    private UILabel rewardLabel;

    [SerializeField]
    private GameObject rewardTipObj;

    private void Start()
    {
        State = UI_STATE.Reward;
        base.Start();
        // Stopping all coroutines first keeps a single Loop running when it is restarted here, in
        // Show and in Refesh.
        StopAllCoroutines();
        StartCoroutine(Loop());
    }

    private void OnEnable()
    {
        NetGameDelegate.OnNoticeRewardResult += Refesh;
    }

    private void OnDisable()
    {
        NetGameDelegate.OnNoticeRewardResult -= Refesh;
    }

    public override void Show()
    {
        StopAllCoroutines();
        StartCoroutine(Loop());
        // The tip object is collapsed to zero scale on every Show.
        rewardTipObj.transform.localScale = Vector3.zero;
        base.Show();
        Init();
    }

    private void Refesh(NoticeRewardResult param)
    {
        Init();
        // Five claims is the cap; the countdown is restarted only below it.
        if (param.m_result == NoticeRewardResult.Result.Success && param.m_rewardNum < 5)
        {
            StopAllCoroutines();
            StartCoroutine(Loop());
        }
        if (param.m_result == NoticeRewardResult.Result.Success)
        {
            // m_rewardNum is used as the 1-based count of claims, so the entry just claimed is
            // m_rewardNum - 1; e.g. 2 reads rewardInfoDic[1].
            rewardLabel.text = GameConfigure.Instance.rewardInfoDic[param.m_rewardNum - 1].num.ToString();
            rewardTipObj.GetComponent<Animation>().Play();
            UIRewardDialog.Instance.Show(UICommon.LocalizationStringFormat("UI_Box", GameConfigure.Instance.rewardInfoDic[param.m_rewardNum - 1].num));
        }
    }

    private void Init()
    {
        int rewardCount = FishGameApp.Instance.DataCenter.PlayerAwardNum;
        int rewardItemMax = GameConfigure.Instance.rewardInfoDic.Count;
        itemStorage.ReBuild(rewardItemMax);
        for (int i = 0; i < rewardItemMax; i++)
        {
            RewardItem item = itemStorage.m_ListObj[i].GetComponent<RewardItem>();
            RewardData data = new RewardData();
            data.index = i;
            data.num = GameConfigure.Instance.rewardInfoDic[i].num;
            data.icon = GameConfigure.Instance.rewardInfoDic[i].icon;
            RewardState state;
            // Example with 5 entries and 2 claimed: slots 0 and 1 are HaveGet; slot 2 is CanGet if
            // the countdown is 0, else UnGet; slots 3 and 4 are UnGet.
            if (i < rewardCount)
            {
                state = RewardState.HaveGet;
            }
            else if (i == rewardCount)
            {
                if (FishGameApp.Instance.DataCenter.AwardTotleSeconds == 0)
                    state = RewardState.CanGet;
                else
                    state = RewardState.UnGet;
            }
            else
            {
                state = RewardState.UnGet;
            }
            item.Init(data, state);
        }
    }

    private IEnumerator Loop()
    {
        while (true)
        {
            if (FishGameApp.Instance.DataLogin.IsLogin && NetBox.ClientNetWork.Instance.IsConnected)
            {
                // Five or more claims end the countdown for good.
                if (FishGameApp.Instance.DataCenter.PlayerAwardNum >= 5)
                {
                    yield break;
                }

                if (FishGameApp.Instance.DataCenter.AwardTotleSeconds <= 0)
                {
                    if (itemStorage.m_ListObj.Count > 0)
                    {
                        // The next unclaimed slot's index equals the number already claimed.
                        RewardItem item = itemStorage.m_ListObj[(int)FishGameApp.Instance.DataCenter.PlayerAwardNum].GetComponent<RewardItem>();
                        item.m_state = RewardState.CanGet;
                        item.RefeshObjVisable();
                    }
                    yield break;
                }
                // The decrement follows the wait, so a countdown of 3 reaches 0 after about three
                // seconds.
                yield return new WaitForSeconds(1F);
                FishGameApp.Instance.DataCenter.AwardTotleSeconds--;
            }
            else
            {
                // While offline or logged out, the loop keeps polling each second without counting
                // down.
                yield return new WaitForSeconds(1F);
            }
        }
    }

    public void OnClickClose()
    {
        UIStateManage.SetState(S_CLOSE_STATE);
        AudioController.Play("UIClick");
    }
}
