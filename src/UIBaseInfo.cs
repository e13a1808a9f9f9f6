/*
 * Fills the player-info panel from DataCenter and GameConfigure: icon, fish count, freeze-password
 * state, coins, name, ID and VIP progress. Initialize writes these labels once per call. Update
 * keeps the VIP remaining-time label current, refreshing it about once a second while VIP time
 * remains and otherwise writing expired or empty text every frame. GetNextVIP finds the level the
 * purchase total is working toward. That level picks the next-VIP sprite, hides the top-up button
 * at the top level, and chooses the config entry behind the amount-still-needed label and the
 * progress bar.
 */
using UnityEngine;
using System.Text;
using static SC_Protocol;

public class UIBaseInfo : MonoBehaviour {
    [SerializeField]
    UILabel vipLefttimeL;
    [SerializeField]
    UILabel fishCount;
    [SerializeField]
    UILabel bindTelInfoL;
    [SerializeField]
    UILabel isFreezeL;
    [SerializeField]
    UILabel vipGrowNeedL;
    [SerializeField]
    UILabel goldCountLabel;
    [SerializeField]
    UILabel huaFeiCountLabel;
    [SerializeField]
    UILabel nickLable;
    [SerializeField]
    UILabel idLabel;
    [SerializeField]
    UILabel changeFreezePsw;
    [SerializeField]
    UISprite curIcon;

    [SerializeField]
    UISprite curVIP;
    [SerializeField]
    UISprite nextVIP;
    [SerializeField]
    UIProgressBar vipProgress;
    [SerializeField]
    UIButton startVIPBtn;

    /// <summary>
    /// vipLeftTime is re-read from DataCenter every frame; countTime collects frame time toward the
    /// next once-a-second refresh of the countdown label.
    /// </summary>
    private float vipLeftTime = 0;
    private float countTime = 0;
    private int needMoreMoney = 0;
    private float needMoreMoneyPre = 0f;

    void Update()
    {
        if (!FishGameApp.Instance.DataLogin.IsLogin)
            return;

        vipLeftTime = FishGameApp.Instance.DataCenter.VipExpireTSeconds;

        if (vipLeftTime > 0)
        {
            countTime += Time.deltaTime;

            // countTime is reset to zero rather than reduced by one, so the label is first written
            // about a second after VIP time becomes positive, and the leftover fraction of each
            // step is dropped.
            if (countTime >= 1f)
            {
                countTime = 0;                
                vipLefttimeL.text = UICommon.LocalizationStringFormat("UI_VIPResidueTime", UICommon.GetRemainTimeFromSecond((int)vipLeftTime, true));
            }            
        }
        else if (FishGameApp.Instance.DataCenter.PlayerMaxVIP > 0)
            vipLefttimeL.text = UICommon.LocalizationStringFormat("UI_VIPResidueTime", UICommon.GetString("UI_PlayerInfo_Outdate"));
        else
            vipLefttimeL.text = UICommon.LocalizationStringFormat("UI_VIPResidueTime", string.Empty);
    }

    public void Initialize()
    {
        curIcon.spriteName = GameConfigure.Instance.icons[FishGameApp.Instance.DataCenter.GetIcon()].m_iconName;
        fishCount.text = UICommon.LocalizationStringFormat("UI_PlayerInfo_FishCount", FishGameApp.Instance.DataCenter.GetFishCount().ToString());
        bindTelInfoL.text = UICommon.GetString("UI_PlayerInfo_BindTel") + "：10000000000";

        if (FishGameApp.Instance.DataCenter.GetFreezePsw() == 0)
        {
            isFreezeL.text = UICommon.LocalizationStringFormat("UI_PlayerInfo_IsFreeze", UICommon.GetString("No"));
            changeFreezePsw.text = UICommon.GetString("UI_PlayerInfo_SetFreezePsw");
        }
        else
        {
            isFreezeL.text = UICommon.LocalizationStringFormat("UI_PlayerInfo_IsFreeze", UICommon.GetString("Yes"));
            changeFreezePsw.text = UICommon.GetString("UI_PlayerInfo_ChangeFreezePsw");
        }

        goldCountLabel.text = FishGameApp.Instance.DataCenter.GetPlayerGoldCoin().ToString();
        huaFeiCountLabel.text = FishGameApp.Instance.DataCenter.HuafeiCard.ToString();
        nickLable.text = UICommon.LocalizationStringFormat("UI_PlayerInfo_Nick", FishGameApp.Instance.DataCenter.GetPlayerName());
        idLabel.text = UICommon.LocalizationStringFormat("UI_PlayerInfo_ID", FishGameApp.Instance.DataLogin.AccountID);

        // Sprite names follow vip<level>_VipNew, so level 3 gives vip3_VipNew.
        curVIP.spriteName = "vip" + FishGameApp.Instance.DataCenter.PlayerCurVIP + "_VipNew";

        int total = GameConfigure.Instance.VipCfgDic.Count;
        int totlePurch = FishGameApp.Instance.DataCenter.TotlePurchaseNum;

        if (total > FishGameApp.Instance.DataCenter.PlayerMaxVIP)
            nextVIP.spriteName = "vip" + GetNextVIP(totlePurch) + "_VipNew";
        else
            nextVIP.spriteName = "vip" + FishGameApp.Instance.DataCenter.PlayerMaxVIP + "_VipNew";

        //最高等级不能充值
        if (GetNextVIP(totlePurch) >= total)
            startVIPBtn.gameObject.SetActive(false);
        else
            startVIPBtn.gameObject.SetActive(true);

        needMoreMoney = 0; needMoreMoneyPre = 0f;
        // Uses the config entry for the next level, index GetNextVIP - 1. With needs 10, 50, 200
        // and a total of 60 that is entry 2 (need 200), giving 140 still needed and progress 60 /
        // 200 = 0.3.
        VipBaseData baseData = GameConfigure.Instance.VipCfgDic[GetNextVIP(totlePurch) - 1];
        needMoreMoney = (baseData.m_NeedRMB - totlePurch);
        needMoreMoneyPre = ((totlePurch * 1f) / (baseData.m_NeedRMB * 1f)) * 1f;

        // At the top level the total can exceed the last need, making needMoreMoney negative; it
        // is then shown as 0.
        if (needMoreMoney <= 0)
            vipGrowNeedL.text = UICommon.LocalizationStringFormat("UI_VIPNeedMoreMoney", 0);
        else
            vipGrowNeedL.text = UICommon.LocalizationStringFormat("UI_VIPNeedMoreMoney", needMoreMoney);

        vipProgress.value = needMoreMoneyPre;
    }

    /// <summary>
    /// Returns one more than the lowest index whose m_NeedRMB exceeds the purchase total, or the
    /// entry count when none does; the downward loop lets the lowest such index be written last.
    /// Needs 10, 50, 200 give 1 for a total of 5, 3 for 60 and 3 for 300.
    /// </summary>
    int GetNextVIP(int totlePurch)
    {
        int total = GameConfigure.Instance.VipCfgDic.Count;
        int resNum = total;

        for (int i = total - 1; i >= 0; i--)
        {
            if (GameConfigure.Instance.VipCfgDic[i].m_NeedRMB > totlePurch)
                resNum = i + 1;
        }
        return resNum;
    }

    public void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }
}
