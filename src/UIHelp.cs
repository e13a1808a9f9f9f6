/*
 * Runs the help panel, which has a root menu and three sub-pages: a fish guide, contact
 * information and a purchase-order history. Each button switches which child object is active, and
 * the close buttons return to the root menu. The fish guide is filled from GameConfigure's fish
 * table, and the order page from IAPCenter's order log after reloading it. Both lists are drawn
 * through UIItemStorageDerive, which is rebuilt to the needed count before items are filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHelp : UIState
{
    public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;
    public GameObject rootObj;
    public GameObject contactObj;
    public GameObject fishObj;
    public GameObject orderQueryObj;
    public GameObject noOrderObj;
    public GameObject ShowOrderQueryObj;
    public GameObject ShowFeedbackObj;

    [SerializeField]
    UIItemStorageDerive fishItemStorage;
    [SerializeField]
    UIItemStorageDerive orderItemStorage;
    [SerializeField]
    UIScrollView orderScrollView;
    [SerializeField]
    UILabel contactSprite1;
    [SerializeField]
    UILabel contactButton;
    [SerializeField]
    UILocalize contantLocalize;

    /// <summary>
    /// Holds the help item scripts in the same order as the visible fish entries; InitFishBook
    /// indexes it from zero.
    /// </summary>
    List<UIHelpItemScript> helpItemList = new List<UIHelpItemScript>();


    void Start()
    {
        State = UI_STATE.Helping;
        base.Start();
    }

    /// <summary>
    /// Runs two passes over the same dictionary keys: the first counts the fish flagged for help,
    /// the second fills entries in the same order, so entry n matches the nth flagged fish.
    /// </summary>
    void InitFishBook()
    {
        int num = 0;
        foreach (FishType type in GameConfigure.Instance.fishBaseInfo.Keys)
        {
            FishBaseInfo fbi = GameConfigure.Instance.fishBaseInfo[type];
            if (fbi.m_bShowInHelp )
            {
                num++;
            }
        }

        // Makes exactly one list object per visible fish before the scripts are collected.
        fishItemStorage.ReBuild(num);

        for (int i = 0; i < num; i++)
        {
            UIHelpItemScript script = fishItemStorage.m_ListObj[i].GetComponent<UIHelpItemScript>();
            helpItemList.Add(script);
        }

        int index = 0;
        foreach (FishType type in GameConfigure.Instance.fishBaseInfo.Keys)
        {
            FishBaseInfo fbi = GameConfigure.Instance.fishBaseInfo[type];
            if (!fbi.m_bShowInHelp)
            {
                continue;
            }
                
            // Builds "Name x" plus a score: m_iScore {10, 30} gives "Name x10-30", and {5} gives
            // "Name x5".
            string content = UICommon.GetString(fbi.m_strFishName) + " x";
            if (fbi.m_iScore.Length > 1)
            {
                content += fbi.m_iScore[0] + "-" + fbi.m_iScore[1];
            }
            else
            {
                content += fbi.m_iScore[0];
            }

            // Full-screen fish, half-screen fish and ships show their name only, with no
            // multiplier.
            if (type == FishType.FullScreenFish || type == FishType.HalfScreenFish || type == FishType.Ship)
            {
                content = UICommon.GetString(fbi.m_strFishName);
            }


            // Init also reactivates the item, which UIHelpItemScript hides in Awake.
            helpItemList[index].Init(content, fbi.m_strUIHelpIcon);
            index++;
        }
    }
    /// <summary>
    /// Builds one row per logged order, newest data coming from IAPCenter.LoadOrderData called just
    /// before.
    /// </summary>
    void InitOrderQuery()
    {
        int num = 0;
        num = IAPCenter.Instance.m_orderLogList.Count;
        SDebug.Log(num);
        // Rebuilds the storage with num in both count arguments, then resets the scroll view to
        // its start so a shorter list is not left scrolled away.
        orderItemStorage.ReBuild(1, num, num);
        orderScrollView.ResetPosition();
        for (int i = 0; i < num; i++)
        {
            IAPCenter.OrderLogInfo olInfo = IAPCenter.Instance.m_orderLogList[i];
            UIIapOrderItem script = orderItemStorage.m_ListObj[i].GetComponent<UIIapOrderItem>();
            // Each row shows the order id, the time as yyyyMMdd HH:mm, the amount and the state
            // through the "UI_orderInfo" format.
            string text = UICommon.LocalizationStringFormat("UI_orderInfo", olInfo.id, olInfo.dt.ToString("yyyyMMdd HH:mm"), olInfo.rmb, olInfo.state);
            script.SetText(text);
        }
        // The "no orders" object is visible only when the log is empty.
        noOrderObj.SetActive(num <= 0);
    }

    #region msg
    public override void Show()
    {
        base.Show();
        // Every Show starts on the root menu with the contact and fish pages closed.
        rootObj.SetActive(true);
        contactObj.SetActive(false);
        fishObj.SetActive(false);
        // Contact texts and the localize key are set each time the panel opens.
        contactButton.text = UICommon.LocalizationStringFormat("UIHelpContactUS");
        contactSprite1.text = UICommon.LocalizationStringFormat("UIHelpContactUS");
        contantLocalize.key = "UI_HelpContect";
        contactSprite1.MakePixelPerfect();
    }
    #endregion
    #region on click
    public void OnClickShowFish()
    {
        // Rebuilds the fish guide on every open so it reflects the current configuration.
        InitFishBook();

        rootObj.SetActive(false);
        contactObj.SetActive(false);
        fishObj.SetActive(true);
        orderQueryObj.SetActive(false);

        AudioController.Play("UIClick");
    }
    public void OnClickShowContact()
    {
        rootObj.SetActive(false);
        contactObj.SetActive(true);
        fishObj.SetActive(false);
        orderQueryObj.SetActive(false);

        AudioController.Play("UIClick");
    }
    public void OnClickShowOrderQuery()
    {
        // Loads order data before building the list, because InitOrderQuery only reads
        // m_orderLogList.
        IAPCenter.Instance.LoadOrderData();
        InitOrderQuery();

        orderQueryObj.SetActive(true);
        rootObj.SetActive(false);
        contactObj.SetActive(false);
        fishObj.SetActive(false);

        AudioController.Play("UIClick");
    }

    public void OnClickClose()
    {
        // Leaves through the stored state, Ready if no caller set one.
        UIStateManage.SetState(S_CLOSE_STATE);
        AudioController.Play("UIClick");
    }
    public void OnClickContactClose()
    {
        // Each sub-page close shows the root again and hides only its own page.
        rootObj.SetActive(true);
        contactObj.SetActive(false);
        AudioController.Play("UIClick");
    }
    public void OnClickFishClose()
    {
        rootObj.SetActive(true);
        fishObj.SetActive(false);
        AudioController.Play("UIClick");
    }
    public void OnClickOrderQueryClose()
    {
        rootObj.SetActive(true);
        orderQueryObj.SetActive(false);
        AudioController.Play("UIClick");
    }
    #endregion
}
