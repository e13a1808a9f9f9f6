/*
 * Runs the phone-credit card panel: a main page with the card balance, an input page, and an
 * exchange-history page. Show resets to the main page and subscribes to the exchange result so a
 * successful exchange refreshes the balance; Hide removes that subscription. The history page is
 * built from ExchangeHistory after reloading its data.
 */
using UnityEngine;

using static SC_Protocol;

public class UIHuafei : UIState
{
    /// <summary>
    /// Defaults to Huafei itself, so without a caller changing it, closing keeps the UI in this
    /// state.
    /// </summary>
    public static UI_STATE S_CLOSE_STATE = UI_STATE.Huafei;

    public GameObject mainObj;
    public GameObject inputObj;
    public GameObject exchangeLogObj;

    [SerializeField]
    UIButton submitBtn;
    [SerializeField]
    UIButton exchangeLogBtn;
    [SerializeField]
    UIBaseItem huafei;
    [SerializeField]
    UIItemStorageDerive exchangeLogStorage;
    [SerializeField]
    UIScrollView exchangeLogScrollView;
    [SerializeField]
    UILabel chgEmptyLabel;

    void Start()
    {
        State = UI_STATE.Huafei;
        base.Start(); 
    }
    public override void Show()
    {
        base.Show();

        // Every Show starts on the main page.
        mainObj.SetActive(true);
        inputObj.SetActive(false);
        exchangeLogObj.SetActive(false);

        huafei.SetLabel(FishGameApp.Instance.DataCenter.HuafeiCard.ToString());
        chgEmptyLabel.text = string.Empty;

        // Added here and removed in Hide; each Show must be followed by Hide, or the handler runs
        // more than once per result.
        NetGameDelegate.OnExchangeHuafeiResult += OnExchangeHuafeiResult;
    }
    public override void Hide()
    {
        base.Hide();
        // Unsubscribes so a hidden panel no longer updates its label.
        NetGameDelegate.OnExchangeHuafeiResult -= OnExchangeHuafeiResult;
    }




    void OnExchangeHuafeiResult(ExchangeHuafeiResult param)
    {
        // Only a successful exchange changes the displayed balance, read from DataCenter rather
        // than from the result message.
        if (param.m_Type == ExchangeHuafeiResult.Type.success)
        {
            huafei.SetLabel(FishGameApp.Instance.DataCenter.HuafeiCard.ToString());
        }
    }

    void InitExchangeLog()
    {
        int num = 0;
        num = ExchangeHistory.Instance.m_exchangeLogList.Count;
        // An empty history gets a text message; otherwise the label is cleared so an old message
        // does not remain.
        if (num <= 0)
        {
            chgEmptyLabel.text = UICommon.GetString("UI_HuafeiChgEmpty");
        }
        else
        {
            chgEmptyLabel.text = string.Empty;
        }
        Debug.Log(num);
        // Rebuilds the storage to num rows and resets the scroll view before the rows are filled
        // by index.
        exchangeLogStorage.ReBuild(1, num, num);
        exchangeLogScrollView.ResetPosition();
        for (int i = 0; i < num; i++)
        {
            ExchangeHistory.ExchangeLogInfo elInfo = ExchangeHistory.Instance.m_exchangeLogList[i];
            UIHuafeiExchgItem script = exchangeLogStorage.m_ListObj[i].GetComponent<UIHuafeiExchgItem>();
            // Each row gets the date as yyyy-MM-dd, the amount and the phone number, each through
            // its localized format.
            script.Init(UICommon.LocalizationStringFormat("UI_Huafei_Time", elInfo.dt.ToString("yyyy-MM-dd")), UICommon.LocalizationStringFormat("UI_Huafei_Num", elInfo.huqfei.ToString()), UICommon.LocalizationStringFormat("UI_Huafei_PhoneNum", elInfo.tel));
        }
    }

    //关闭按钮 点击
    public void OnClickInputClose()
    {
        // Refreshes the balance and goes back to the main page before leaving through
        // S_CLOSE_STATE.
        huafei.SetLabel(FishGameApp.Instance.DataCenter.HuafeiCard.ToString());
        mainObj.SetActive(true);
        inputObj.SetActive(false);
        exchangeLogObj.SetActive(false);

        UIStateManage.SetState(S_CLOSE_STATE);
        AudioController.Play("UIClick");
    }
    //关闭按钮 点击
    public void OnClickMainClose()
    {
        huafei.SetLabel(FishGameApp.Instance.DataCenter.HuafeiCard.ToString());
        // Unlike the input close, this hides all three pages, main included, before changing
        // state.
        mainObj.SetActive(false);
        inputObj.SetActive(false);
        exchangeLogObj.SetActive(false);

        UIStateManage.SetState(S_CLOSE_STATE);
        AudioController.Play("UIClick");
    }
    //兑换记录按钮 点击
    public void OnClickExchangeLogBtn()
    {
        // Loads the history before InitExchangeLog, which only reads m_exchangeLogList.
        ExchangeHistory.Instance.LoadExchangeData();
        InitExchangeLog();

        exchangeLogObj.SetActive(true);
        mainObj.SetActive(false);
        inputObj.SetActive(false);

        AudioController.Play("UIClick");
    }
}
