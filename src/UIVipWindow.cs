/*
 * Builds the VIP window: coin and card balances, one card per VIP config level, progress toward
 * the next threshold and a remaining-time countdown. Show runs Initialize and subscribes to the
 * upgrade and gold-sync events; an upgrade rebuilds everything, while a gold sync rewrites only
 * the score. Update re-reads the expiry seconds from the data center each frame and redraws the
 * time label about once a second.
 */
using UnityEngine;

public class UIVipWindow : UIState
{
    [SerializeField]
    private UIItemStorageDerive storage;
    [SerializeField]
    private UILabel m_VipLeftTimeLabel;
	[SerializeField]
	private UILabel m_Score;
    [SerializeField]
    private UILabel m_Huafei;
    [SerializeField]
    private UILabel needMoreMoneyLabel;
    [SerializeField]
    private UILabel vipGetDesLabel;
	[SerializeField]
	private UILabel vipIapBtnLabel;
	[SerializeField]
	private UISprite m_NowVIP;
	[SerializeField]
	private UISprite m_nextVIP;
	[SerializeField]
	private UIScrollView m_ScrollView;
    [SerializeField]
    private UISlider m_Slider;
    [SerializeField]
    private GameObject VipChongzhiObj;
    /// <summary>
    /// The amount still needed to reach the next threshold.
    /// </summary>
    private int needMoreMoney = 0;
    /// <summary>
    /// The fraction of that threshold already paid, used as the slider value.
    /// </summary>
    private float needMoreMoneyPre = 0;
    /// <summary>
    /// Frame time accumulated since the last redraw of the time label.
    /// </summary>
    private float countTime = 0;
    private float VipExpireTSeconds = 0;

    public static UI_STATE S_CLOSE_STATE = default(UI_STATE);

    void Start()
    {
		State = UI_STATE.VIP;
		base.Start();
    }

	void Update()
    {
        if (!FishGameApp.Instance.DataLogin.IsLogin)
        {
            return;
        }

        VipExpireTSeconds = FishGameApp.Instance.DataCenter.VipExpireTSeconds;
        if (VipExpireTSeconds > 0)
        {
            countTime += Time.deltaTime;
            // The label only changes once a full second has accumulated, so after Show it keeps
            // its old text for about a second.
            if (countTime >= 1.0f)
            {
                countTime = 0.0f;//归零
                m_VipLeftTimeLabel.text = UICommon.LocalizationStringFormat("UI_VIPResidueTime", UICommon.GetRemainTimeFromSecond((int)VipExpireTSeconds, true));
            } 
        }
        else
        {
            // With no time left, the label says overdue if a VIP level was ever claimed, and
            // otherwise gets an empty value.
            if (FishGameApp.Instance.DataCenter.PlayerMaxVIP > 0)
            {
                string _strVIPMianFei10 = UICommon.GetString("UI_VIPOverdue");
                m_VipLeftTimeLabel.text = UICommon.LocalizationStringFormat("UI_VIPResidueTime", _strVIPMianFei10);
            }
            else
            {
                m_VipLeftTimeLabel.text = UICommon.LocalizationStringFormat("UI_VIPResidueTime", string.Empty);
            }
        }
    }

    public override void Show()
    {
		

        base.Show();
        Initialize();
        NetGameDelegate.OnNoticePlayerVipUpgradeResult += Refesh;
        NetGameDelegate.OnSynPlayerGoldCoinEvent +=RefeshScore;
    }
    public override void Hide()
    {
		
        base.Hide();
        NetGameDelegate.OnNoticePlayerVipUpgradeResult -= Refesh;
        NetGameDelegate.OnSynPlayerGoldCoinEvent -= RefeshScore;
    }

	protected override void Initialize()
	{
        base.Initialize();
        needMoreMoney = 0;
        needMoreMoneyPre = 0;
        int totlePurchaseNum = FishGameApp.Instance.DataCenter.TotlePurchaseNum;
        int vipNum = GameConfigure.Instance.VipCfgDic.Count;
        int vip = 0;
		m_Score.text = ((ulong)FishGameApp.Instance.DataCenter.GetPlayerGoldCoin()).ToString();
        m_Huafei.text = FishGameApp.Instance.DataCenter.HuafeiCard.ToString();
        // The storage is rebuilt only when the card count differs, so existing cards are reused
        // and refilled.
        if (vipNum != storage.m_ListObj.Count)
        {
            storage.ReBuild(vipNum);
        }

	    for (int i = 0; i < vipNum; i++)
	    {	    
            UIVIPEachItem myEachItem = storage.m_ListObj[i].GetComponent<UIVIPEachItem>();
	        VipBaseData myVipData = GameConfigure.Instance.VipCfgDic[i];            
            //判断充值金额 在哪个Vip等级阶段
            if (i > 0 && myVipData.m_NeedRMB > totlePurchaseNum && GameConfigure.Instance.VipCfgDic[i - 1].m_NeedRMB <= totlePurchaseNum)
            {
                vip = i;
                needMoreMoney = myVipData.m_NeedRMB - totlePurchaseNum;
                needMoreMoneyPre = (float)totlePurchaseNum / ((float)myVipData.m_NeedRMB) * 1.0f;
                needMoreMoneyLabel.text = UICommon.LocalizationStringFormat("UI_VIPNeedMoreMoney", needMoreMoney);
                m_Slider.value = needMoreMoneyPre;
            }
            else if (i == 0)
            {
                // Index 0 always sets progress against the first threshold; a later matching index
                // overwrites it.
                vip = i;
                needMoreMoney = myVipData.m_NeedRMB - totlePurchaseNum;
                needMoreMoneyPre = (float)totlePurchaseNum / ((float)myVipData.m_NeedRMB) * 1.0f;
                needMoreMoneyLabel.text = UICommon.LocalizationStringFormat("UI_VIPNeedMoreMoney", needMoreMoney);
                m_Slider.value = needMoreMoneyPre;
            }
            else if (i >= 0 && totlePurchaseNum >= GameConfigure.Instance.VipCfgDic[vipNum - 1].m_NeedRMB)
            {
                // Once purchases cover the last threshold, vip becomes the level count, the need
                // label clears and the slider fills.
                vip = vipNum;
                needMoreMoneyLabel.text = string.Empty;
                m_Slider.value = 1;
            }
	        myEachItem.Initialize(myVipData);	        
	    }

		m_NowVIP.spriteName = "vip" + FishGameApp.Instance.DataCenter.PlayerCurVIP + "_VipNew";
		// The top-up object shows only while vip is below 5.
		VipChongzhiObj.SetActive(vip < 5);

        if (FishGameApp.Instance.DataCenter.PlayerCurVIP == 0)
	    {
			vipIapBtnLabel.text = UICommon.GetString("UIVIPStartVIP");
	    }
	    else
        {
			vipIapBtnLabel.text = UICommon.GetString("UIVIPUpgradeVIP");
	    }

        vipGetDesLabel.text = string.Empty;
        // Below the reached level, the text prompts to claim the level after the current maximum;
        // at or past the config count, the max text shows; otherwise it stays empty.
        if (FishGameApp.Instance.DataCenter.PlayerMaxVIP < vip)
        {
            vipGetDesLabel.text = UICommon.LocalizationStringFormat("UI_VIP_GetDes", FishGameApp.Instance.DataCenter.PlayerMaxVIP + 1);
        }
        else if(vip >= GameConfigure.Instance.VipCfgDic.Count)
        {
            vipGetDesLabel.text = UICommon.GetString("UI_VIP_MAX");
        }
		// The next-level sprite is vip + 1 while below the count, else vip itself; e.g. with 3
		// levels and vip 3 it is "vip3_VipNew".
		if (vip < vipNum)//休闲算上0級
		{
		    int nowItemVip = vip + 1;
			m_nextVIP.spriteName = "vip" + nowItemVip + "_VipNew";
		}
		else if (vip == vipNum)
		{
			m_nextVIP.spriteName = "vip" + vip + "_VipNew";
		}

		if (m_ScrollView.centerOnChild != null)
		{
			// Recentering makes the scroll view snap to a card again after the cards are refilled.
			m_ScrollView.centerOnChild.Recenter();
		}
	}

	private void Refesh(SC_Protocol.NoticePlayerVipUpgradeResult param)
	{
	    Initialize();        
	}

    private void RefeshScore(SC_Protocol.SynPlayerGoldCoin param)
    {
        // Gold syncs for other instance GUIDs are ignored.
        if (param.m_InstanceGUID == FishGameApp.Instance.DataCenter.GetSelfGUID())
        {
			m_Score.text = ((ulong)FishGameApp.Instance.DataCenter.GetPlayerGoldCoin()).ToString();
        }
    }
	
	public void OnClickClose()
    {
		UIStateManage.SetState(UI_STATE.RoomWindow);
		AudioController.Play("UIClick");
	}
	

	public void OnClickOpenIap()
	{
		// The current state is stored so the purchase window can return here.
		UIIap.S_CLOSE_STATE = UIStateManage.Instance.CurState;
		UIStateManage.SetState(UI_STATE.IapWindow);
		AudioController.Play("UIClick");
	}
}
