/*
 * Connects the game to an Android SDK through the Unity player activity. Login, Logout and the two
 * purchase methods call Java methods on currentActivity and pass the names of this component's
 * handler methods. A login success fills DataLogin and starts the server quick login. A cancel or
 * relogin leaves any running game scene and logs out on both the server and the SDK. A purchase
 * result either asks the server to verify and records the order, or only clears the buying flag.
 * The item being paid for is held in iapInfo from the pay call until its result handler runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

public class BaiduSdkMgr : MonoBehaviour
{
    /// <summary>
    /// Order payload that LitJson turns into the extra data string of each pay call; the field
    /// names become the JSON keys.
    /// </summary>
    class iapOrderData
    {
        public string account;

        public int costRMB;

        public string proudctUID;

        public string channel;

        public string version;
    }

    private static BaiduSdkMgr _instance;

    private IapInfo iapInfo;

    private string appID = "YOUR_APP_ID";
    private string appKey = "YOUR_APP_KEY";

    /// <summary>
    /// On first access, creates a GameObject named BaiduSdkMgr that survives scene loads and
    /// carries this component, so no copy needs to be placed in a scene.
    /// </summary>
    public static BaiduSdkMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject data = new GameObject("BaiduSdkMgr");
                _instance = data.AddComponent<BaiduSdkMgr>();

                DontDestroyOnLoad(data);
            }

            return _instance;
        }
    }

    /// <summary>
    /// A scene-placed copy becomes the singleton only if the getter has not already made one;
    /// otherwise it stays alive but Instance never returns it.
    /// </summary>
    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// 登录sdk (百度带换账号功能， 不需要使用退出登录了 只要调用一次登录GS登录就好了)
    /// </summary>
    public void Login()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // The three strings name the success, cancel and relogin handlers below, so renaming
            // any of those methods means changing these strings too.
            currentActivity.Call("login", "OnLoginSucess", "OnLoginCancel", "OnNeedReLogin");
        }

        // The widget shown here is hidden again by OnLoginSucess, OnLoginCancel or OnNeedReLogin.
        UILoadingWidget.Instance.Show(string.Empty);
    }

    /// <summary>
    /// 退出login
    /// </summary>
    public void Logout()
    {
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("Logout");
            }
        }
    }

    /// <summary>
    /// pay
    /// </summary>
    public void IapBuy(int index)
    {
        // The index must be valid for iapInfoList; the entry is kept so that OnNeedCheckIap can
        // log its cost.
        iapInfo = GameConfigure.Instance.iapInfoList[index];

        float f = (float)iapInfo.costRMB;
        // The cast drops the fraction before scaling by 100. For example, a cost of 6 gives 600,
        // and any cost under 1 gives 0, which the check below raises to 1.
        int option = (int)f * 100;
        if (option < 1)
        {
            option = 1;
        }
        int quantity = 1;
        string detail = UICommon.GetString("bd_0" + iapInfo.proudctID);

        // The order string is a new GUID followed by the local time as yyyyMMddHHmmss, so two
        // calls in the same second still differ.
        string date = System.Guid.NewGuid().ToString() + (System.DateTime.Now.ToString("yyyyMMddHHmmss"));

        string iapData = JsonMapper.ToJson(new iapOrderData()
        {
            account = FishGameApp.Instance.DataLogin.AccountID,
            costRMB = (int)f,
            channel = FishGameApp.GetTgChannel,
            proudctUID = iapInfo.proudctUID,
            version = FishGameApp.GetVersion().ToString("F1")
        });

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // The last two arguments name the handlers for a payment that needs server checking
            // and for one that does not.
            currentActivity.Call("pay", option, quantity, detail, date, iapData, "OnNeedCheckIap", "OnNoCheckIap");
        }
    }

    /// <summary>
    /// 礼包购买
    /// </summary>
    public void GiftBuy(IapInfo iapInfo)
    {
        // Follows the same flow as IapBuy but takes the gift entry directly, and its channel field
        // comes from GetChannel rather than GetTgChannel.
        this.iapInfo = iapInfo;

        float f = (float)iapInfo.costRMB;            // 充值钱
        int option = ((int)f) * 100;
        int quantity = (int)iapInfo.rewardCoin / (int)f; // 得到的金币
        quantity = 1;
        string detail = UICommon.GetString(iapInfo.proudctID);        // 商品描述
        string date = System.Guid.NewGuid().ToString() + (System.DateTime.Now.ToString("yyyyMMddHHmmss"));

        string iapData = JsonMapper.ToJson(new iapOrderData()
        {
            account = FishGameApp.Instance.DataLogin.AccountID,
            costRMB = (int)f,
            channel = FishGameApp.GetChannel,
            proudctUID = iapInfo.proudctUID,
            version = FishGameApp.GetVersion().ToString("F1")
        });



        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            currentActivity.Call("pay", option, quantity, detail, date, iapData, "OnNeedCheckIap", "OnNoCheckIap");
        }
    }

    /// <summary>
    /// Leaves a running game scene, asks the server to log out if the player is logged in, and then
    /// logs the SDK out.
    /// </summary>
    void OnChangeAccount(string data)
    {
        SDebug.Log("######### OnChangeAccount " + data);

        if (UIStateManage.Instance.CurState == UI_STATE.GamingWindow)
        {
            FishGameApp.Instance.GameState.CurRoomIndex = -1;

            FishGameApp.Instance.DataCenter.RoomMemberInfo.Clear();

            GameSceneUnload gsu = GameObject.FindObjectOfType<GameSceneUnload>();
            gsu.UnloadScene();

            UIStateManage.SetState(UI_STATE.RoomWindow);
            FishGameApp.Instance.GameState.SecneState = GameStateMgr.State.kUI;
        }

        if (FishGameApp.Instance.DataLogin.IsLogin)
        {
            UILoadingWidget.Instance.Show(UICommon.GetString("UI_Request_LogOut"));
            NetLogicFunc.RequestLogout();
        }

        Logout();
    }

    void OnLoginSucess(string data)
    {
        SDebug.Log("######### OnLoginSucess");

        // Expects at least two '|'-separated fields with the account first. For example, "abc|t1"
        // sets Account to "abc" and UserName to "BD_abc". Fewer than two fields throws
        // IndexOutOfRangeException.
        string[] val = data.Split('|');

        string AccessToken = val[1];

        FishGameApp.Instance.DataLogin.Account = val[0];
        FishGameApp.Instance.DataLogin.UserName = "BD_" + val[0];

        NetLogicFunc.ThirdSdkQuickLogin();

        UILoadingWidget.Instance.Hide();
    }

    /// <summary>
    /// Posts the access token to the account server's SDK/LoginState.php and, when the request
    /// succeeds, only logs the reply text.
    /// </summary>
    IEnumerator LoadLoginUserInfo(string accessToken)
    {
        WWWForm form = new WWWForm();
        form.AddField("accessToken", accessToken);

        WWW www = new WWW(FishGameApp.AccountServer + "SDK/LoginState.php", form);
        yield return www;

        if (www.error == null)
        {
            NGUIDebug.Log(www.text);
            UnityEngine.Debug.Log(www.text);
        }
    }

    /// <summary>
    /// Does the same teardown as OnChangeAccount, but sends the server logout without showing the
    /// logout message, and hides the loading widget at the end.
    /// </summary>
    void OnLoginCancel(string data)
    {
        SDebug.Log("######### OnLoginCancel " + data);

        if (UIStateManage.Instance.CurState == UI_STATE.GamingWindow)
        {
            FishGameApp.Instance.GameState.CurRoomIndex = -1;

            FishGameApp.Instance.DataCenter.RoomMemberInfo.Clear();

            GameSceneUnload gsu = GameObject.FindObjectOfType<GameSceneUnload>();
            gsu.UnloadScene();

            UIStateManage.SetState(UI_STATE.RoomWindow);
            FishGameApp.Instance.GameState.SecneState = GameStateMgr.State.kUI;
        }

        if (FishGameApp.Instance.DataLogin.IsLogin)
        {
            NetLogicFunc.RequestLogout();
        }

        Logout();
        UILoadingWidget.Instance.Hide();
    }

    /// <summary>
    /// Does the same teardown as OnChangeAccount; the logout message shown before RequestLogout is
    /// hidden again once Logout returns.
    /// </summary>
    void OnNeedReLogin(string data)
    {
        SDebug.Log("######### OnNeedReLogin" + data);

        if (UIStateManage.Instance.CurState == UI_STATE.GamingWindow)
        {
            FishGameApp.Instance.GameState.CurRoomIndex = -1;

            FishGameApp.Instance.DataCenter.RoomMemberInfo.Clear();

            GameSceneUnload gsu = GameObject.FindObjectOfType<GameSceneUnload>();
            gsu.UnloadScene();

            UIStateManage.SetState(UI_STATE.RoomWindow);
            FishGameApp.Instance.GameState.SecneState = GameStateMgr.State.kUI;
        }

        if (FishGameApp.Instance.DataLogin.IsLogin)
        {
            UILoadingWidget.Instance.Show(UICommon.GetString("UI_Request_LogOut"));
            NetLogicFunc.RequestLogout();
        }

        Logout();
        UILoadingWidget.Instance.Hide();
    }

    /// <summary>
    /// Handles a payment that the server must verify. data must be JSON with an orderId, and
    /// iapInfo must still hold the item from the last pay call.
    /// </summary>
    void OnNeedCheckIap(string data)
    {
        SDebug.Log(data);

        if (FishGameApp.Instance.DataLogin.IsLogin)
        {
            UILoadingWidget.Instance.Show(UICommon.GetString("UI_IAP_Check"));

            NetLogicFunc.RequestPurchaseVerification();
        }

        // The order is logged as successful and saved whether or not a verification request was
        // sent.
        IAPCenter.OrderLogInfo oinfo = new IAPCenter.OrderLogInfo();
        JsonData jd = JsonMapper.ToObject(data);
        oinfo.id = jd["orderId"].ToString();
        oinfo.dt = DateTime.Now;
        oinfo.state = UICommon.GetString("UI_orderStatusSuccess");
        oinfo.rmb = (int)(float)iapInfo.costRMB;
        IAPCenter.Instance.m_orderLogList.Add(oinfo);
        IAPCenter.Instance.SaveOrderData();



        // Clearing the item here ties each pay call to a single result handler.
        iapInfo = null;
    }

    void Log(string content)
    {
        SDebug.Log(content);
    }
    /// <summary>
    /// Handles a payment that ends without verification by clearing the buying flag, the loading
    /// widget and the held item.
    /// </summary>
    void OnNoCheckIap(string data)
    {
        SDebug.Log(data);

        IAPCenter.Instance.IsBuying = false;
        UILoadingWidget.Instance.Hide();

        iapInfo = null;
    }

    void OnQuitApplication(string data)
    {
        Application.Quit();
    }
}
