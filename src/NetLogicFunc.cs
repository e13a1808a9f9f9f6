/*
 * Client-side login, lobby and in-room networking for a fishing game: one half turns UI actions
 * into protocol packets, the other half applies server replies to shared game state. Each request
 * builds a CS_Protocol object, fills it from arguments or from FishGameApp data, packs it and
 * hands the bytes to NetBox.ClientNetWork. Login and register requests check the connection first;
 * when it is down they store themselves in OnConnectedServerSucess and connect, and
 * SC_ConnectedServerResult replays them once the server accepts. The SC_ handlers update
 * FishGameApp.Instance.DataCenter, GameState and UI windows, and many of them then raise the
 * matching NetGameDelegate event, so subscribers see data that is already updated. Room membership
 * is kept in DataCenter.RoomMemberInfo, looked up by net_guid, and CurRoomIndex is set to -1 when
 * the player leaves a room.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Stateless static helpers. The only shared state here is the pending-connect callback; everything
/// else lives in FishGameApp singletons.
/// </summary>
public class NetLogicFunc {
    /// <summary>
    /// 连接服务器成功委托事件
    /// </summary>
    public delegate void OnConnectedDelegate();
    /// <summary>
    /// Holds at most one request to replay after a successful connect. A later offline request
    /// overwrites an earlier one that has not run yet. It is cleared only after it runs, so a
    /// failed connect keeps it for the next successful one.
    /// </summary>
    private static OnConnectedDelegate OnConnectedServerSucess;

    #region 检测输入账号、密码时格式核对
    /// <summary>
    /// Checks the account first, then the password, and stops at the first failure with a single
    /// localized dialog. Example: account "ab" fails the length check; "user_01" passes the length
    /// check (7) but fails the character check on '_'.
    /// </summary>
    public static bool CheckAccountFormat(string account,string psw)
    {
        if (string.IsNullOrEmpty(account))
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_AccountNull"), null);
            return false;
        }

        // Both lengths must be in 6..16 inclusive, so 6 and 16 pass and 5 and 17 fail.
        if (account.Length < 6 || account.Length > 16)
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_AccountLengthError"), null);
            return false;
        }

        if (!CheckAccountIsLegal(account))
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_AccountError"), null);
            return false;
        }

        if (string.IsNullOrEmpty(psw))
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_PswNull"), null);
            return false;
        }

        if (psw.Length < 6 || psw.Length > 16)
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_PswLengthError"), null);
            return false;
        }

        if (!CheckPasswordIsLegal(psw))
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_PswError"), null);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Accepts only ASCII letters, digits, '@' and '.'. The comparisons are on char codes, so
    /// accented or CJK letters are rejected. An empty string returns true because the loop never
    /// runs, and a null string throws when Length is read, so callers check for empty first.
    /// </summary>
    public static bool CheckAccountIsLegal(string account)
    {
        int nCount = account.Length;
        for (int i=0;i<nCount;i++)
        {
            char theChar = account[i];
            if (theChar == '@' || theChar == '.' || (theChar >= 'A' && theChar <= 'Z') || (theChar >= 'a' && theChar <= 'z') || (theChar >= '0' && theChar <= '9'))
                continue;
            else
                return false;
        }

        return true;
    }

    /// <summary>
    /// Same scan as the account check but without '@' and '.', so "abc.123" is rejected while
    /// "Abc123" passes.
    /// </summary>
    public static bool CheckPasswordIsLegal(string psw)
    {
        int nCount = psw.Length;
        for (int i = 0; i<nCount; i++)
        {
            char theChar = psw[i];
            if ((theChar >= 'A' && theChar <= 'Z') || (theChar >= 'a' && theChar <= 'z') || (theChar >= '0' && theChar <= '9'))
                continue;
            else
                return false;
        }

        return true;
    }

    #endregion

    #region 组织数据
    /// <summary>
    /// Linear search of the room member list for the first entry with this net_guid. It returns
    /// null when the list itself is null or when no member matches.
    /// </summary>
    public static NetRoomMemberInfo GetYourRoomMemberInfo(Guid net_guid)
    {
        List<NetRoomMemberInfo> lstInfo = FishGameApp.Instance.DataCenter.RoomMemberInfo;
        if (lstInfo != null)
        {
            for (int i = 0; i < lstInfo.Count; ++i)
            {
                if (lstInfo[i].net_guid == net_guid)
                {
                    return lstInfo[i];
                }
            }
        }

        return null;
    }

    #endregion

    #region 发送协议

    /// <summary>
    /// 连接服务器 ---必须是第一步
    /// </summary>
    static void Connect2Server()
    {
        // The loading overlay stays up until a result handler hides it. The login, register and
        // purchase handlers call Hide.
        UILoadingWidget.Instance.Show(UICommon.GetString("UI_Connect_Server"), 0.7f);
        NetBox.ClientNetWork.Instance.Connect2Server();
        // MakePacket.m_flag is reset to 0 on every connect attempt, after the connect call.
        MakePacket.m_flag = 0;
    }


    /// <summary>
    /// 账号登陆
    /// </summary>
    public static void RequestAccountLogin()
    {
        // When offline, this method registers itself as the pending callback and connects.
        // SC_ConnectedServerResult then calls it again, and by then IsConnected should be true, so
        // the packet goes out.
        if(NetBox.ClientNetWork.Instance.IsConnected)
        {
            CS_Protocol.RequestLogin p = new CS_Protocol.RequestLogin();
            p.m_account.m_account = FishGameApp.Instance.DataLogin.Account;
            p.m_account.m_password = FishGameApp.Instance.DataLogin.Password;
            p.m_account.m_channel = FishGameApp.GetTgChannel;
            // The version is scaled by 10 and rounded up, so version 1.5 is sent as 15. The ushort
            // cast keeps only the low 16 bits.
            p.m_version = (ushort)Mathf.CeilToInt(FishGameApp.GetVersion()*10);
            // GetHashCode returns an int, and the unchecked cast reinterprets its bits, so a hash
            // of -1 is sent as 4294967295.
            p.m_key = (uint)UnityAndroidCommon.PublicKey.GetHashCode();

            PackPacket packet = p.Pack();

            UILoadingWidget.Instance.Show(UICommon.GetString("UI_Send_Login"), 0.7f);
            NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
        }
        else
        {
            OnConnectedServerSucess = RequestAccountLogin;
            Connect2Server();
        }
    }

    /// <summary>
    /// 游客登陆
    /// </summary>
    public static void RequestQuickLogin()
    {
        if (NetBox.ClientNetWork.Instance.IsConnected)
        {
            CS_Protocol.RequestQuickLogin p = new CS_Protocol.RequestQuickLogin();
            p.m_deviceId = SystemInfo.deviceUniqueIdentifier;
            // The device name is the model and the device-type enum name joined by an underscore,
            // for example "<model>_Handheld".
            p.m_deviceName = SystemInfo.deviceModel + "_" + SystemInfo.deviceType;
            p.m_channel = FishGameApp.GetTgChannel;
            p.m_version = (ushort)Mathf.CeilToInt(FishGameApp.GetVersion() * 10);
            p.m_account = SystemInfo.deviceUniqueIdentifier;
            p.m_key = (uint)UnityAndroidCommon.PublicKey.GetHashCode();

            PackPacket packet = p.Pack();

            UILoadingWidget.Instance.Show(UICommon.GetString("UI_Send_QuickLogin"), 0.7f);
            NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
        }
        else
        {
            OnConnectedServerSucess = RequestQuickLogin;
            Connect2Server();
        }
    }

    /// <summary>
    /// 第三方平台登陆
    /// </summary>
    public static void ThirdSdkQuickLogin()
    {
        if (NetBox.ClientNetWork.Instance.IsConnected)
        {
            CS_Protocol.RequestQuickLogin p = new CS_Protocol.RequestQuickLogin();
            p.m_deviceId = SystemInfo.deviceUniqueIdentifier;
            p.m_deviceName = FishGameApp.Instance.DataLogin.UserName;
            p.m_channel = FishGameApp.GetTgChannel;
            p.m_version = (ushort)Mathf.CeilToInt(FishGameApp.GetVersion() * 10);
            p.m_account = FishGameApp.Instance.DataLogin.Account;
            p.m_key = (uint)UnityAndroidCommon.PublicKey.GetHashCode();

            PackPacket packet = p.Pack();

            UILoadingWidget.Instance.Show(UICommon.GetString("UI_Send_Login"), 0.7f);
            NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
        }
        else
        {
            OnConnectedServerSucess = ThirdSdkQuickLogin;
            Connect2Server();
        }
    }
    /// <summary>
    /// Sends only when connected. Unlike the login requests it does not connect and retry, so an
    /// offline logout sends nothing.
    /// </summary>
    public static void RequestLogout()
    {
        if (NetBox.ClientNetWork.Instance.IsConnected)
        {
            CS_Protocol.RequestLogOut p = new CS_Protocol.RequestLogOut();
            PackPacket packet = p.Pack();

            NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
        }
    }

    /// <summary>
    /// 注册账号
    /// </summary>
    public static void RequestRegisterAccount()
    {
        if (NetBox.ClientNetWork.Instance.IsConnected)
        {
            CS_Protocol.RequestRegisterAccount p = new CS_Protocol.RequestRegisterAccount();
            p.m_account = FishGameApp.Instance.DataLogin.Account;
            p.m_password = FishGameApp.Instance.DataLogin.Password;
            p.m_channel = FishGameApp.GetTgChannel;
            p.m_RegisterDeviceID = SystemInfo.deviceUniqueIdentifier;

            PackPacket packet = p.Pack();

            UILoadingWidget.Instance.Show(UICommon.GetString("UI_Send_Register"), 0.7f);
            NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
        }
        else
        {
            OnConnectedServerSucess = RequestRegisterAccount;
            Connect2Server();
        }
    }

    /// <summary>
    /// 创建昵称
    /// </summary>
    /// <param name="nickName"></param>
    public static void CreateNickName(string nickName)
    {
        CS_Protocol.RequestCreateRoleName p = new CS_Protocol.RequestCreateRoleName();
        p.m_name = nickName;

        PackPacket packet = p.Pack();
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 进入房间
    /// </summary>
    /// <param name="roomIndex">房间号</param>
    /// <param name="cannonIndex">炮索引0~7</param>
    public static void RequestEnterRoom(int roomIndex, int cannonIndex)
    {
        CS_Protocol.RequestEnterRoom p = new CS_Protocol.RequestEnterRoom();
        p.m_RoomType = (byte)roomIndex;
        p.m_CannonIndex = (byte)cannonIndex;

        PackPacket packet = p.Pack();
        UISceneLoadingWidget.Instance.Show(string.Empty);
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 离开房间
    /// </summary>
    public static void RequestLeaveRoom()
    {
        CS_Protocol.RequestLeaveRoom p = new CS_Protocol.RequestLeaveRoom();
        PackPacket packet = p.Pack();

        UILoadingWidget.Instance.Show(UICommon.GetString("UI_Send_LeaveRoom"), 0.7f);
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 机器人加入
    /// </summary>
    public static void RequestRobotJoin()
    {
        CS_Protocol.RequestRobotJoin p = new CS_Protocol.RequestRobotJoin();
        PackPacket packet = p.Pack();

        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 机器人离开
    /// </summary>
    public static void RequestRobotCancel(CS_Protocol.RequestRobotCancel.Type type, Guid robotGUID = default(Guid))
    {
        CS_Protocol.RequestRobotCancel p = new CS_Protocol.RequestRobotCancel();
        p.m_type = type;
        p.m_robotGUID = robotGUID;
        PackPacket packet = p.Pack();
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 更改炮数
    /// </summary>
    /// <param name="cannonIndex">炮索引0~7</param>
    public static void RequestChgCannon(int cannonIndex)
    {
        CS_Protocol.RequestChgCannon p = new CS_Protocol.RequestChgCannon();
        p.m_index = (byte)cannonIndex;

        PackPacket packet = p.Pack();
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 玩家开炮（玩家点击屏幕）
    /// </summary>
    public static void RequestFire()
    {
        CS_Protocol.ReuqestFire p = new CS_Protocol.ReuqestFire();
        p.m_iCannonIndex = (byte)FishGameApp.Instance.GameState.CurCannonIndex;

        PackPacket packet = p.Pack();
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 玩家击中鱼ID（点击屏幕，碰撞检测打中鱼）
    /// </summary>
    public static void OnHitFish(FishType type, int score, int cannonIndex)
    {
        CS_Protocol.OnHitFish p = new CS_Protocol.OnHitFish();
        p.m_type = type;
        p.m_score = (ushort)score;
        p.m_iCannonIndex = (byte)cannonIndex;

        PackPacket packet = p.Pack();
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 增加玩家金币
    /// </summary>
    /// <param name="count">数量</param>
    public static void AddMoeny(int count)
    {
        CS_Protocol.AddMoney p = new CS_Protocol.AddMoney();
        p.m_iCount = (uint)count;
        PackPacket packet = p.Pack();

        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 请求破产赠送金币
    /// </summary>
    public static void RequestReward()
    {
        CS_Protocol.RequestReward p = new CS_Protocol.RequestReward();
        PackPacket packet = p.Pack();

        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }


    /// <summary>
    /// 发送礼包码请求
    /// </summary>
    /// <param name="code">礼包码</param>
    public static void RequestGift(string code)
    {
        CS_Protocol.RequestGift p = new CS_Protocol.RequestGift();
        p.code = code;

        PackPacket packet = p.Pack();
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 发送请求内购验证
    /// </summary>
    public static void RequestPurchaseVerification()
    {
        if (NetBox.ClientNetWork.Instance.IsConnected)
        {
            CS_Protocol.RequestPurchaseVerification p = new CS_Protocol.RequestPurchaseVerification();

            PackPacket packet = p.Pack();
            NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
        }
    }

    /// <summary>
    /// 发送升级VIP请求
    /// </summary>
    /// <param name="vipLv">Vip 等级</param>
    public static void RequestUpgradeVIP(int vipLv)
    {
        CS_Protocol.RequestUpgradeVIP p = new CS_Protocol.RequestUpgradeVIP();
        p.m_VipLv = (byte)vipLv;
        
        PackPacket packet = p.Pack();
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 刷新话费鱼血量(表明玩家请求)
    /// </summary>
    /// <param name="score"></param>
    public static void RequestRefeshHuafei(int score)
    {
        CS_Protocol.RefeshHuafeiFish p = new CS_Protocol.RefeshHuafeiFish();
        p.m_score = (ushort)score;

        PackPacket packet = p.Pack();
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 刷新黄金船和定时炸弹血量(表明玩家请求)
    /// </summary>
    /// <param name="score"></param>
    public static void RequestRefeshSpecialFish(FishType fishType,int score)
    {
        CS_Protocol.RefeshSpecialFish p = new CS_Protocol.RefeshSpecialFish();
        p.m_fishType = fishType;
        p.m_score =(ushort) score;

        PackPacket packet = p.Pack();
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// 兑换话费
    /// </summary>
    /// <param name="index">兑换的项数</param>
    /// <param name="phoneNumber">手机号</param>
    public static void RequestExchangeHuafei(int index,ulong phoneNumber)
    {
        CS_Protocol.RequestExchangeHuafei p = new CS_Protocol.RequestExchangeHuafei();
        p.m_index = (byte)index;
        p.m_PhoneNumber = phoneNumber;

        PackPacket packet = p.Pack();
        NetBox.ClientNetWork.Instance.Send(packet.ByteArray());
    }

    /// <summary>
    /// The reply is handled by OnNoticeLoginRewardResult, which marks the reward as taken.
    /// </summary>
    public static void RequestLoginReward()
    {
        CS_Protocol.RequestLoginReward p = new CS_Protocol.RequestLoginReward();
        NetBox.ClientNetWork.Instance.Send(p.Pack().ByteArray());
    }

    /// <summary>
    /// 购买礼包
    /// </summary>
    /// <param name="index">礼包索引</param>
    public static void RequestBuyGift(int index)
    {
        CS_Protocol.RequestBuyGift p = new CS_Protocol.RequestBuyGift();
        p.m_index = (byte)index;
        NetBox.ClientNetWork.Instance.Send(p.Pack().ByteArray());
    }

    /// <summary>
    /// The caller builds and fills the packet. This method only packs and sends it.
    /// </summary>
    public static void RequestOpenEmail(CS_Protocol.RequestOpenEmail param)
    {
        NetBox.ClientNetWork.Instance.Send(param.Pack().ByteArray());
    }

    /// <summary>
    /// 发送更换头像请求
    /// </summary>
    /// <param name="iconIndex">头像索引</param>
    public static void RequestChgUserIcon(int iconIndex)
    {

        CS_Protocol.RequestChgUserData p = new CS_Protocol.RequestChgUserData();
        p.m_Type = CS_Protocol.RequestChgUserData.Type.ChgIcon;
        p.m_value = (ushort)iconIndex;
        NetBox.ClientNetWork.Instance.Send(p.Pack().ByteArray());
    }

    /// <summary>
    /// 发送哞币锁请求
    /// </summary>
    /// <param name="psw">哞币锁密码</param>
    public static void RequestChgUserGoldLock( int psw)
    {
        CS_Protocol.RequestChgUserData p = new CS_Protocol.RequestChgUserData();
        p.m_Type = CS_Protocol.RequestChgUserData.Type.ChgPsw;
        p.m_value = (ushort)psw;
        NetBox.ClientNetWork.Instance.Send(p.Pack().ByteArray());
    }

    #endregion

    #region 解析服务器发送协议
    /// <summary>
    /// On success, the session key is stored first. Then the pending request is replayed and
    /// cleared, and only after that is the network layer told. On failure, only the key is emptied
    /// and any pending request is kept. OnConnectedServerResultEvent fires in both cases.
    /// </summary>
    public static void SC_ConnectedServerResult(SC_Protocol.ConncetedServerResult param)
    {
        SDebug.Log(" SC_ConnectedResult  :  " + param.m_result);
        if (param.m_result == SC_Protocol.ConncetedServerResult.Result.kSuccess)
        {
            FishGameApp.Instance.NetSecretKey = param.m_key;
            if (OnConnectedServerSucess != null)
            {
                OnConnectedServerSucess();
                OnConnectedServerSucess = null;
            }            
            NetBox.ClientNetWork.Client_OnConnectedResult(param);
        }
        else
        {
            FishGameApp.Instance.NetSecretKey = String.Empty; 
        }

        if(NetGameDelegate.OnConnectedServerResultEvent!=null)
        {
            NetGameDelegate.OnConnectedServerResultEvent(param);
        }
    }

    /// <summary>
    /// A kSuccess reply goes straight into account login, and the loading overlay stays up for it.
    /// The three failure codes show a dialog and hide the overlay. Any other code does nothing
    /// locally before the event.
    /// </summary>
    public static void SC_RegisterAccountResult(SC_Protocol.RegisterAccountResult param)
    {
        SDebug.Log(" SC_RegisterAccountResult :  " + param.m_result);
        if (param.m_result == SC_Protocol.RegisterAccountResult.Result.kSuccess)
        {
            RequestAccountLogin();
        }
        else if (param.m_result == SC_Protocol.RegisterAccountResult.Result.kOtherFail)
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Account_Error"), null);
            UILoadingWidget.Instance.Hide();
        }
        else if (param.m_result == SC_Protocol.RegisterAccountResult.Result.kAccountExist)
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_Register_Exist"), null);
            UILoadingWidget.Instance.Hide();
        }
        else if (param.m_result == SC_Protocol.RegisterAccountResult.Result.kMaxLimit)
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Max_Register"), null);
            UILoadingWidget.Instance.Hide();
        }

        if (NetGameDelegate.OnRegisterAccountReslutEvent != null)
        {
            NetGameDelegate.OnRegisterAccountReslutEvent(param);
        }
    }

    /// <summary>
    /// Handles a login reply. A success stores the user id, saves credentials and moves the UI to
    /// the room window. Each failure marks the user logged out, shows a dialog and disconnects.
    /// Result codes not listed here only raise OnLoginResultEvent.
    /// </summary>
    public static void SC_LoginResult(SC_Protocol.LoginResult param)
    {
        SDebug.Log(" SC_LoginResult  :  " + param.m_result);
        if (param.m_result == SC_Protocol.LoginResult.Result.kSuccess)
        {
            FishGameApp.Instance.DataLogin.AccountID = param.m_userID.ToString();
            SDebug.Log("登录成功");

            #region 厂商要求将账户登陆和游客登陆存储方式需独立
            // m_state 1 means account login. Any other value is treated as guest login, and guest
            // credentials are saved under the localized visitor label instead of the account name.
            if (param.m_state == 1)//账户登陆
            {
                FishGameApp.Instance.DataLogin.LastLoginState = LoginState.kAccountLogin;
                FishGameApp.Instance.DataLogin.Add2AllAccountDic(FishGameApp.Instance.DataLogin.Account,FishGameApp.Instance.DataLogin.Password);
            }
            else//游客登陆
            {
                FishGameApp.Instance.DataLogin.LastLoginState = LoginState.kQuickLogin;
                FishGameApp.Instance.DataLogin.Add2AllAccountDic(UICommon.GetString("UI_Login_Visitor"), FishGameApp.Instance.DataLogin.Password);
            }

            #endregion

            FishGameApp.Instance.DataLogin.SaveLoginData();

            UILoadingWidget.Instance.Hide();            
            FishGameApp.Instance.DataLogin.IsLogin = true;

            // The room window is set before any login-reward popup, so the CurState saved into
            // S_CLOSE_STATE below is that room-window state.
            UIStateManage.SetState(UI_STATE.RoomWindow);

            // A non-zero freeze password means the unfreeze dialog is shown first. The
            // login-reward check then runs in its close callback, with the same logic as the else
            // branch.
            if (FishGameApp.Instance.DataCenter.GetFreezePsw() != 0)
            {
                UIUnFreezeCoin.Instance.Show(UICamera.mainCamera.gameObject, () =>
                {
                    if (FishGameApp.Instance.DataCenter.LoginRewardState != NetPlayerData.Type.HaveGet)
                    {
                        // The two states are combined with '|', so UI_STATE is used as flags. When
                        // IsHideNewIap is set, the login-reward panel opens inside the activity
                        // window and remembers where to return.
                        if (FishGameApp.Instance.DataCenter.IsHideNewIap)
                        {
                            UILoginReward.S_CLOSE_STATE = UIStateManage.Instance.CurState;
                            UIStateManage.SetState(UI_STATE.HuodongWindow | UI_STATE.LoginReward);
                        }
                        else
                        {
                            UIStateManage.SetState(UI_STATE.HuodongWindow);
                        }
                    }
                });
            }
            else
            {
                if (FishGameApp.Instance.DataCenter.LoginRewardState != NetPlayerData.Type.HaveGet)
                {
                    if (FishGameApp.Instance.DataCenter.IsHideNewIap)
                    {
                        UILoginReward.S_CLOSE_STATE = UIStateManage.Instance.CurState;
                        UIStateManage.SetState(UI_STATE.HuodongWindow | UI_STATE.LoginReward);
                    }
                    else
                    {
                        UIStateManage.SetState(UI_STATE.HuodongWindow);
                    }
                }
            }
        }
        else if (param.m_result == SC_Protocol.LoginResult.Result.kLoggedIn)
        {
            FishGameApp.Instance.DataLogin.IsLogin = false;
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_LoggedIn"), null);
            UILoadingWidget.Instance.Hide();
            // Disconnects with kRequestLogOut, so the user can try again from a fresh connection.
            NetBox.ClientNetWork.Instance.DisConnected(NetSockets.NetStoppedReason.kRequestLogOut);

            //如果已在线强退平台账户
            BaiduSdkMgr.Instance.Logout();
        }
        else if (param.m_result == SC_Protocol.LoginResult.Result.kNotExist)
        {
            FishGameApp.Instance.DataLogin.IsLogin = false;
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_NoExistAccount"), null);
            UILoadingWidget.Instance.Hide();
            NetBox.ClientNetWork.Instance.DisConnected(NetSockets.NetStoppedReason.kRequestLogOut);
        }
        else if (param.m_result == SC_Protocol.LoginResult.Result.kAccountError)
        {
            FishGameApp.Instance.DataLogin.IsLogin = false;
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_AccountorPswError"), null);
            UILoadingWidget.Instance.Hide();
            NetBox.ClientNetWork.Instance.DisConnected(NetSockets.NetStoppedReason.kRequestLogOut);
        }

        if (NetGameDelegate.OnLoginResultEvent != null)
        {
            NetGameDelegate.OnLoginResultEvent(param);
        }
    }

    /// <summary>
    /// Success logs out locally, disconnects and signs out of the SDK. Any other result quits the
    /// application. The window and overlay changes after the branch are still reached when Quit
    /// does not end the process at once.
    /// </summary>
    public static void SC_LogOutResult(SC_Protocol.LogOutResult param)
    {
        SDebug.Log(" SC_LogOutResult  :  " + param.m_result);
        if (param.m_result == SC_Protocol.LogOutResult.Result.kSuccess)
        {
            FishGameApp.Instance.DataLogin.IsLogin = false;
            NetBox.ClientNetWork.Instance.DisConnected(NetSockets.NetStoppedReason.kRequestLogOut);
            BaiduSdkMgr.Instance.Logout();
        }
        else 
        {
            QuiteApplication.Quit();
        }
        UIStateManage.SetState(UI_STATE.ThirdSDKLoginWindow);
        UILoadingWidget.Instance.Hide();

        if (NetGameDelegate.OnLogOutResultEvent != null)
        {
            NetGameDelegate.OnLogOutResultEvent(param);
        }
    }

    /// <summary>
    /// The packet's instance GUID is copied into the player record before storing, so the stored
    /// data carries the network id.
    /// </summary>
    public static void SC_SynPlayerData(SC_Protocol.SynPlayerData param)
    {
        SDebug.Log(" SC_SynPlayerData  :  " + param.m_player.m_Name+"@@@");

        SDebug.Log("同步角色数据");

        param.m_player.guid = param.m_InstanceGUID;
        FishGameApp.Instance.DataCenter.SetPlayerData(param.m_player);
        // LoginRewardState is read after SetPlayerData. When the reward is already taken, the
        // count on the packet's player object is lowered by one after the store call, and
        // subscribers to OnSynPlayerDataEvent get the lowered value.
        if(FishGameApp.Instance.DataCenter.LoginRewardState == NetPlayerData.Type.HaveGet)
            param.m_player.m_iLoginRewardNum--;

        if (NetGameDelegate.OnSynPlayerDataEvent != null)
        {
            NetGameDelegate.OnSynPlayerDataEvent(param);
        }
    }

    /// <summary>
    /// Updates the player's own total only when the GUID is the local player's, then mirrors the
    /// value into the first room member with that GUID. Gold for any seat stays in sync this way.
    /// </summary>
    public static void SC_SynPlayerGoldCoin(SC_Protocol.SynPlayerGoldCoin param)
    {
        SDebug.Log("SC_SynPlayerGoldCoin");
        if (FishGameApp.Instance.DataCenter.IsMe(param.m_InstanceGUID))
        {
            FishGameApp.Instance.DataCenter.SetPlayerGoldCoin(param.m_iGoldCoin);
        }
        List<NetRoomMemberInfo> lstRoomGameMmberInfo = FishGameApp.Instance.DataCenter.RoomMemberInfo;
        for (int i = 0; i < lstRoomGameMmberInfo.Count; ++i)
        {
            if (param.m_InstanceGUID == lstRoomGameMmberInfo[i].net_guid)
            {
                lstRoomGameMmberInfo[i].m_iGoldCoin = param.m_iGoldCoin;
                break;
            }
        }

        if (NetGameDelegate.OnSynPlayerGoldCoinEvent != null)
        {
            NetGameDelegate.OnSynPlayerGoldCoinEvent(param);
        }
    }

    public static void SC_SynPlayerCostRMB(SC_Protocol.SynPlayerCostRMB param)
    {
        FishGameApp.Instance.DataCenter.TotlePurchaseNum = (int)param.m_iCostRMB;

        if (NetGameDelegate.OnSynPlayerCostRMBEvent != null)
        {
            NetGameDelegate.OnSynPlayerCostRMBEvent(param);
        }
    }

    /// <summary>
    /// Applies a pump update. The pump value is always stored; the per-fish dictionary is updated
    /// only under the rules below.
    /// </summary>
    public static void SC_SynPlayerPumpVaule(SC_Protocol.SynPlayerPump param)
    {
        SDebug.Log("SC_SynPlayerPumpVaule");
        // The raw value is read as signed 16-bit and scaled by 0.001. A raw 150 becomes 0.15, and
        // a wire value of 65036 becomes -500, so -0.5.
        short iPumpValue = (short)param.m_iPump;
        FishGameApp.Instance.DataCenter.m_PumpValue = iPumpValue * 0.001;

        // Per-fish rules: for a known type, 0 removes the entry and any other value overwrites it.
        // For an unknown type, FishType.None clears every entry, and a positive value adds a new
        // one; zero or negative values for an unknown type are ignored.
        if (FishGameApp.Instance.DataCenter.m_bigFishPump.ContainsKey(param.m_FishType))
        {
            if (param.m_SingleFishPump == 0)
            {
                FishGameApp.Instance.DataCenter.m_bigFishPump.Remove(param.m_FishType);
            }
            else
            {
                FishGameApp.Instance.DataCenter.m_bigFishPump[param.m_FishType] = (int)param.m_SingleFishPump;
            }
        }
        else
        {
            if (param.m_FishType == FishType.None)
            {
                FishGameApp.Instance.DataCenter.m_bigFishPump.Clear();
            }
            else
            {
                if(param.m_SingleFishPump>0)
                    FishGameApp.Instance.DataCenter.m_bigFishPump.Add(param.m_FishType, (int)param.m_SingleFishPump);
            }
        }
        
    }

    /// <summary>
    /// Handles room entry. The room index and member list are stored before the async load starts,
    /// so scene scripts can read them as the scene loads.
    /// </summary>
    public static void SC_EnterRoomSuccess(SC_Protocol.EnterRoomSuccess param)
    {
        SDebug.Log("SC_EnterRoomSuccess : " + param.m_MemberList.Count);

        // A positive current index means a room is already active, so a repeated success is
        // ignored. After a leave the index is -1, so a new entry goes through.
        if (FishGameApp.Instance.GameState.CurRoomIndex > 0) return;

        UISceneLoadingWidget.Instance.Show(string.Empty);

        // The callbacks are passed in this order: the gaming UI state is set first, then the scene
        // state is set to kGame.
        List<UnityCommonFunction.EventEndwithNoParamDelegate> delegateList = new List<UnityCommonFunction.EventEndwithNoParamDelegate>();
        delegateList.Add(() => 
        {
            //当场景加载完成，切换UI界面
            UIStateManage.SetState(UI_STATE.GamingWindow);
        });

        delegateList.Add(() =>
        {
            //当UI加载完成，切换Game场景Stae
            FishGameApp.Instance.GameState.SecneState = GameStateMgr.State.kGame;
        });

        FishGameApp.Instance.GameState.CurRoomIndex = (int)param.m_roomIndex;
        FishGameApp.Instance.DataCenter.RoomMemberInfo = param.m_MemberList;

        UnityCommonFunction.Instance.LoadLevelAdditiveAsync("GameScene", delegateList.ToArray(), 2f);

        // Uses the same signed 16-bit scaling as SC_SynPlayerPumpVaule, so a raw 200 becomes 0.2.
        short iPumpValue = (short)param.m_PumpValue;
        FishGameApp.Instance.DataCenter.m_PumpValue = iPumpValue * 0.001;
        // Lobby music BG_01 is swapped for BG_02. SC_LeaveRoomResult switches back to BG_01.
        AudioController.Stop("BG_01");
        AudioController.PlayMusic("BG_02");

        if (NetGameDelegate.OnEnterRoomSuccessEvent != null)
        {
            NetGameDelegate.OnEnterRoomSuccessEvent(param);
        }
    }

    public static void SC_EnterRoomFail(SC_Protocol.EnterRoomFail param)
    {
        UILoadingWidget.Instance.Hide();
        // The failure dialog shows only when the player is not already in a room (index below 0).
        // The event fires in either case.
        if (FishGameApp.Instance.GameState.CurRoomIndex < 0)
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Enter_Room_Fail"), null);
        }

        if (NetGameDelegate.OnEnterRoomFailEvent != null)
        {
            NetGameDelegate.OnEnterRoomFailEvent(param);
        }
    }

    /// <summary>
    /// On success, the room index is reset to -1, the member list is cleared and the game scene is
    /// unloaded. A GameSceneUnload component must exist in the loaded scenes, because
    /// FindObjectOfType returns null otherwise. The loading overlay is hidden on both paths.
    /// </summary>
    public static void SC_LeaveRoomResult(SC_Protocol.LeaveRoomResult param)
    {
        if (param.m_result == SC_Protocol.LeaveRoomResult.Result.kSuccess)
        {
            FishGameApp.Instance.GameState.CurRoomIndex = -1;
            FishGameApp.Instance.DataCenter.RoomMemberInfo.Clear();
            GameSceneUnload gsu = GameObject.FindObjectOfType<GameSceneUnload>();
            gsu.UnloadScene();

            UIStateManage.SetState( UI_STATE.RoomWindow);
            // The scene state goes back to kUI after the room window is set, which reverses the
            // order used on entry.
            FishGameApp.Instance.GameState.SecneState = GameStateMgr.State.kUI;

            AudioController.PlayMusic("BG_01");
        }
        else
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Leave_Room_Fail"), null);
        }
        UILoadingWidget.Instance.Hide();

        if (NetGameDelegate.OnLeaveRoomResultEvent != null)
        {
            NetGameDelegate.OnLeaveRoomResultEvent(param);
        }
    }

    public static void SC_NoticePlayerEnterRoom(SC_Protocol.NoticeUserEnterRoom param)
    {
        SDebug.Log("SC_NoticePlayerEnterRoom  " + param.member.m_BelongType + "   " + param.member.m_name);
        // Appended without a duplicate check. If the same member is announced twice, it appears
        // twice, and GUID lookups will find the first copy.
        FishGameApp.Instance.DataCenter.RoomMemberInfo.Add(param.member);

        if (NetGameDelegate.OnNoticePlayerEnterRoomEvent != null)
        {
            NetGameDelegate.OnNoticePlayerEnterRoomEvent(param);
        }
    }

    /// <summary>
    /// Removes the first member with this GUID. The event fires only when a member was found, and
    /// it passes the removed member's info rather than the packet, so subscribers still have the
    /// name and seat after removal.
    /// </summary>
    public static void SC_NoticePlayerLeaveRoom(SC_Protocol.NoticeUserLeaveRoom param)
    {
        SDebug.Log("SC_NoticePlayerLeaveRoom");
        NetRoomMemberInfo playerInfo = null;
        for (int i = 0; i < FishGameApp.Instance.DataCenter.RoomMemberInfo.Count; ++i)
        {
            if (FishGameApp.Instance.DataCenter.RoomMemberInfo[i].net_guid == param.net_guid)
            {
                playerInfo = FishGameApp.Instance.DataCenter.RoomMemberInfo[i];
                FishGameApp.Instance.DataCenter.RoomMemberInfo.Remove(playerInfo);
                break;
            }
        }
        if (playerInfo == null)
            return;

        if (NetGameDelegate.OnNoticePlayerLeaveRoomEvent != null)
        {
            NetGameDelegate.OnNoticePlayerLeaveRoomEvent(playerInfo);
        }
    }

    /// <summary>
    /// Only the first matching member is updated. The event fires even if no member matches.
    /// </summary>
    public static void SC_NoticeUserChgCannon(SC_Protocol.NoticeUserChgCannon param)
    {
        SDebug.Log("SC_NoticeUserChgCannon");
        for (int i = 0; i < FishGameApp.Instance.DataCenter.RoomMemberInfo.Count; ++i)
        {
            if (FishGameApp.Instance.DataCenter.RoomMemberInfo[i].net_guid == param.net_guid)
            {
                FishGameApp.Instance.DataCenter.RoomMemberInfo[i].m_iCannonIndex = param.m_iCannonIndex;
                break;
            }
        }

        if (NetGameDelegate.OnNoticeUserChgCannon != null)
        {
            NetGameDelegate.OnNoticeUserChgCannon(param);
        }
    }

    public static void SC_RequestFireResult(SC_Protocol.RequestFireResult param)
    {
        SDebug.LogWarning("SC_RequestFireResult  "+param.m_result);

        if (NetGameDelegate.OnRequestUserFireResult != null)
        {
            NetGameDelegate.OnRequestUserFireResult(param);
        }
    }

    public static void SC_NoticeUserFire(SC_Protocol.NoticeUserFire param)
    {
        SDebug.Log("SC_NoticeUserFire");

        if (NetGameDelegate.OnNoticeUserFire != null)
        {
            NetGameDelegate.OnNoticeUserFire(param);
        }
    }

    /// <summary>
    /// Credits the local player first. A phone-credit fish adds its score to HuafeiCard; any other
    /// fish adds to gold and to the fish score count.
    /// </summary>
    public static void SC_OnNoticeUserHitFish(SC_Protocol.NoticeUserHitFish param)
    {
        SDebug.Log("SC_OnNoticeUserHitFish");
        if (FishGameApp.Instance.DataCenter.IsMe(param.net_guid))
        {
            if (param.m_type != FishType.HuaFeiFish)
            {
                FishGameApp.Instance.DataCenter.AddGoldCoin((int)param.m_iScore);
                FishGameApp.Instance.DataCenter.AddFishScoreCount(param.m_iScore);
            }else
            {
                FishGameApp.Instance.DataCenter.HuafeiCard += param.m_iScore;
            }
        }
        List<NetRoomMemberInfo> lstRoomGameMmberInfo = FishGameApp.Instance.DataCenter.RoomMemberInfo;
        for (int i = 0; i < lstRoomGameMmberInfo.Count; ++i)
        {
            if (param.net_guid == lstRoomGameMmberInfo[i].net_guid)
            {
                NetRoomMemberInfo info = lstRoomGameMmberInfo[i];
                // Phone-credit fish go to the card, not to the room member's coin total.
                if (param.m_type != FishType.HuaFeiFish)
                    info.m_iGoldCoin += param.m_iScore;
                break;
            }
        }

        if (NetGameDelegate.OnNoticeUserHitFish != null)
        {
            NetGameDelegate.OnNoticeUserHitFish(param);
        }
    }

    /// <summary>
    /// Builds a non-looping ticker message from the fish config name and the localized room name.
    /// Both lookups use the packet's types as keys, so those types must exist in GameConfigure.
    /// </summary>
    public static void SC_OnNoticeBossDie(SC_Protocol.NoticeBossDie param)
    {
        SDebug.Log(param.m_fishType);
        NotificationInfo notify = new NotificationInfo();
        notify.bLoop = false;
        string fishName = GameConfigure.Instance.fishBaseInfo[param.m_fishType].m_strFishName;
        string roomName = UICommon.GetString(GameConfigure.Instance.roomInfoDic[param.m_roomType].name);
        // For a phone-credit fish, the config name is a format string filled with the score, and
        // the message uses template _5. Other fish use their localized name with template _3.
        if (param.m_fishType == FishType.HuaFeiFish)
        {
            fishName = UICommon.LocalizationStringFormat(fishName, param.m_score);
            notify.content = UICommon.LocalizationStringFormat("LocalNotificaiton_5", param.m_userName, roomName, fishName);
        }
        else
        {
            fishName = UICommon.GetString(fishName);
            notify.content = UICommon.LocalizationStringFormat("LocalNotificaiton_3", param.m_userName, roomName, fishName);
        }

        UINotificationBar.InsertMsg(notify);
    }

    /// <summary>
    /// 处理服务器发出的公告
    /// </summary>
    /// <param name="param"></param>
    public static void OnAnnouncement(SC_Protocol.NoticeAnnouncement param)
    {
        if (param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kForceQuite)
        {
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(param.m_content, () =>
            {
                QuiteApplication.Quit();
            });
        }
        else if (param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kDisConnected)
        {
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(param.m_content, () =>
            {
                NetBox.ClientNetWork.Instance.DisConnected(NetSockets.NetStoppedReason.kManual);
            });
        }
        else if (param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kScreenScroll)
        {
            NotificationInfo notify = new NotificationInfo();
            notify.content = param.m_content;
            notify.bLoop = false;
            UINotificationBar.InsertMsg(notify);
        }
        else if (param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kForceLeaveRoom)
        {
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(param.m_content, () =>
            {
                RequestLeaveRoom();
            });
        }
        else if (param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kCanShip || param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kNoShip)
        {
            // One branch covers two event types: kCanShip sets the flag to true and kNoShip sets
            // it to false.
            FishRefreshTrigger.CanRefeshShip = param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kCanShip;
        }
        else if (param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kOnChgGoldlockSuccess)
        {
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PlayerInfo_SetPswSuccess"), null);
        }
        else if (param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kOnChgHeadIconFail)
        {
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PlayerInfo_ChangeIconFail"), null);
        }
        else if (param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kOnChgHeadIconSuccess)
        {
            // For this event, m_content holds the new icon index as text, so "12" becomes 12. Text
            // that is not numeric makes Convert.ToInt32 throw before the dialog is shown.
            FishGameApp.Instance.DataCenter.SetIcon(Convert.ToInt32(param.m_content));
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PlayerInfo_ChangeIconSuccess"), null);
            if (NetGameDelegate.OnUserChgCannon != null)
            {
                // A successful icon change is reported to subscribers through OnUserChgCannon,
                // with the announcement as argument.
                NetGameDelegate.OnUserChgCannon(param);
            }
        }
        else if (param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kNickNameSuccess || param.m_eventType == SC_Protocol.NoticeAnnouncement.EventType.kNickNameError)
        {
            if (NetGameDelegate.OnNikeNameResult != null)
            {
                NetGameDelegate.OnNikeNameResult(param);
            }
        }
        else
        {
            UIAnnouncement.Instance.ShowDialog(param.m_content, null);
        }
    }

    /// <summary>
    /// Stores the reward count, remaining seconds and state before raising the event, so listeners
    /// read current values from DataCenter.
    /// </summary>
    public static void OnRewardResult(SC_Protocol.NoticeRewardResult param)
    {
        FishGameApp.Instance.DataCenter.PlayerAwardNum = param.m_rewardNum;
        FishGameApp.Instance.DataCenter.AwardTotleSeconds = param.m_remainingTime;
        FishGameApp.Instance.DataCenter.RewardState = param.m_result;

        if (NetGameDelegate.OnNoticeRewardResult != null)
        {
            NetGameDelegate.OnNoticeRewardResult(param);
        }
    }

    /// <summary>
    /// Updates only the three VIP fields and only on Success. It shows no UI and raises no event,
    /// unlike OnNoticePlayerVipUpgradeResult, which handles the same packet type.
    /// </summary>
    public static void OnNoticeUpgradeVipResult(SC_Protocol.NoticePlayerVipUpgradeResult param)
    {
        if (param.m_Type == SC_Protocol.NoticePlayerVipUpgradeResult.Type.Success)
        {
            FishGameApp.Instance.DataCenter.PlayerMaxVIP = param.m_VipLv;
            FishGameApp.Instance.DataCenter.PlayerCurVIP = param.m_VipLv;
            FishGameApp.Instance.DataCenter.VipExpireTSeconds = param.m_EffectiveTime;
        }
    }

    public static void OnGiftResult(SC_Protocol.NoticeGiftResult param)
    {
        if (NetGameDelegate.OnNoticeGiftResult != null)
        {
            NetGameDelegate.OnNoticeGiftResult(param);
        }
    }

    public static void OnNoticePlayerVipUpgradeResult(SC_Protocol.NoticePlayerVipUpgradeResult param)
    {
        if (param.m_Type == SC_Protocol.NoticePlayerVipUpgradeResult.Type.Success)
        {
            FishGameApp.Instance.DataCenter.VipExpireTSeconds = param.m_EffectiveTime;
            FishGameApp.Instance.DataCenter.PlayerMaxVIP = param.m_VipLv;
            FishGameApp.Instance.DataCenter.PlayerCurVIP = param.m_VipLv;

            // VipCfgDic is indexed from 0, so VIP level 1 reads entry 0 for the extra gold reward.
            // A level of 0 would look up -1.
            string str = UICommon.LocalizationStringFormat("UI_VIP_Activity", param.m_VipLv, GameConfigure.Instance.VipCfgDic[param.m_VipLv - 1].m_extraGoldReward);

            UIRewardDialog.Instance.Show(str);
        }
        else if (param.m_Type == SC_Protocol.NoticePlayerVipUpgradeResult.Type.ActiveForward)
        {
            UISmallDialog.Instance.ShowDialog(UICommon.GetString("UI_VIP_Activity01"));
        }
        else if (param.m_Type == SC_Protocol.NoticePlayerVipUpgradeResult.Type.Failure)
        {
            UISmallDialog.Instance.ShowDialog(UICommon.GetString("UI_VIP_ActivityFail"));
        }

        if (NetGameDelegate.OnNoticePlayerVipUpgradeResult != null)
        {
            NetGameDelegate.OnNoticePlayerVipUpgradeResult(param);
        }
    }

    public static void OnSynPlayerVipData(SC_Protocol.SynPlayerVipData param)
    {
        FishGameApp.Instance.DataCenter.VipExpireTSeconds = param.m_EffectiveTime;
        FishGameApp.Instance.DataCenter.PlayerMaxVIP = param.m_VipLv;
        FishGameApp.Instance.DataCenter.PlayerCurVIP = param.m_VipLv;

        if (NetGameDelegate.OnSynPlayerVipData != null)
        {
            NetGameDelegate.OnSynPlayerVipData(param);
        }
    }

    /// <summary>
    /// Clears the buying flag and hides the overlay for every result. On success, the coins go to
    /// the local total only when the GUID is the local player's, and to the matching room member.
    /// </summary>
    public static void OnOnPurchaseVerificationResult(SC_Protocol.PurchaseVerificationResult param)
    {
        if (IAPCenter.Instance.IsBuying)
        {
            IAPCenter.Instance.IsBuying = false;
        }

        UILoadingWidget.Instance.Hide();
        if (param.m_result == SC_Protocol.PurchaseVerificationResult.Result.Success)
        {
            UIRewardDialog.Instance.Show(UICommon.LocalizationStringFormat("UI_ChengGong1", param.m_goldCoin));
            if (FishGameApp.Instance.DataCenter.IsMe(param.net_guid))
            {
                FishGameApp.Instance.DataCenter.AddGoldCoin((int)param.m_goldCoin);
            }
            List<NetRoomMemberInfo> lstRoomGameMmberInfo = FishGameApp.Instance.DataCenter.RoomMemberInfo;
            for (int i = 0; i < lstRoomGameMmberInfo.Count; ++i)
            {
                if (param.net_guid == lstRoomGameMmberInfo[i].net_guid)
                {
                    NetRoomMemberInfo info = lstRoomGameMmberInfo[i];
                    info.m_iGoldCoin += param.m_goldCoin;
                    break;
                }
            }
        }
        else
        {
            UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_IAPSuccessError"), null);
        }

        if (NetGameDelegate.OnPurchaseVerificationResultEvent != null)
        {
            NetGameDelegate.OnPurchaseVerificationResultEvent(param);
        }
    }

    /// <summary>
    /// For each fish, the score becomes a two-element range [min, max] when max &gt; min. Otherwise
    /// it is a single value, min, and max is ignored. Example: min 20, max 50 gives [20, 50]; min
    /// 30, max 30 gives [30].
    /// </summary>
    public static void OnSynFishCfg(SC_Protocol.SynFishCfg param)
    {
        for (int i = 0; i < param.scoreList.Count; ++i)
        {
            FishType type = param.scoreList[i].m_fishType;
            if (param.scoreList[i].max > param.scoreList[i].min)
            {
                GameConfigure.Instance.fishBaseInfo[type].m_iScore = new ObscuredInt[2];
                GameConfigure.Instance.fishBaseInfo[type].m_iScore[0] = (int)param.scoreList[i].min;
                GameConfigure.Instance.fishBaseInfo[type].m_iScore[1] = (int)param.scoreList[i].max;
            }
            else
            {
                GameConfigure.Instance.fishBaseInfo[type].m_iScore = new ObscuredInt[1];
                GameConfigure.Instance.fishBaseInfo[type].m_iScore[0] = (int)param.scoreList[i].min;
            }
        }

        // Each configured room key indexes m_roomLimitList, so the list must cover every room key.
        // The value is scaled by 1000, so 50 becomes 50000.
        foreach (var key in GameConfigure.Instance.roomInfoDic.Keys)
        {
            GameConfigure.Instance.roomInfoDic[key].limit = param.m_roomLimitList[key] * 1000;
        }

        // Only a flag value of exactly 1 hides the new IAP. Any other value shows it.
        if (param.m_HideNewIapFlag == 1)
        {
            FishGameApp.Instance.DataCenter.IsHideNewIap = true;
        }
        else
        {
            FishGameApp.Instance.DataCenter.IsHideNewIap = false;
        }
    }

    public static void OnRefeshHuafeiFishResult(SC_Protocol.RefeshHuafeiFishResult param)
    {
        // Ignored when no phone-credit fish data exists. Any other die type than kCanDie clears
        // the flag.
        if (GameHuafeiFishMgr.s_HuafeiData == null) return;
        if (param.m_dieType == SC_Protocol.RefeshHuafeiFishResult.DieType.kCanDie)
        {
            GameHuafeiFishMgr.s_HuafeiData.m_bCanDie = true;
        }
        else
        {
            GameHuafeiFishMgr.s_HuafeiData.m_bCanDie = false;
        }
        GameHuafeiFishMgr.s_HuafeiData.m_Probability = (byte)param.m_Probability;

        if (NetGameDelegate.OnRefeshHuafeiFishResult != null)
        {
            NetGameDelegate.OnRefeshHuafeiFishResult(param);
        }
    }

    /// <summary>
    /// Unlike the phone-credit handler, this one raises no event. When the ship cannot die, the
    /// probability is forced to 1 instead of taking the packet value.
    /// </summary>
    public static void OnRefeshSpecialFishResult(SC_Protocol.RefeshSpecialFishResult param)
    {
        SDebug.LogError("OnRefeshSpecialFishResult :" + param.m_dieType+"    P:"+param.m_Probability);
        if (GameGoldShipFishMgr.s_GoldShipData == null) return;
        if (param.m_dieType == SC_Protocol.RefeshSpecialFishResult.DieType.kCanDie)
        {
            GameGoldShipFishMgr.s_GoldShipData.m_bCanDie = true;
            GameGoldShipFishMgr.s_GoldShipData.m_Probability = (byte)param.m_Probability;
        }
        else
        {
            GameGoldShipFishMgr.s_GoldShipData.m_bCanDie = false;
            GameGoldShipFishMgr.s_GoldShipData.m_Probability = (byte)1;
        }
    }

    /// <summary>
    /// On success, m_num is taken off the phone-credit card balance and the exchange history is
    /// saved.
    /// </summary>
    public static void OnExchangeHuafeiResult(SC_Protocol.ExchangeHuafeiResult param)
    {
        if (param.m_Type == SC_Protocol.ExchangeHuafeiResult.Type.success)
        {
            FishGameApp.Instance.DataCenter.HuafeiCard -= param.m_num;

            UIRewardDialog.Instance.Show(UICommon.GetString("UI_ExchangeSucess"));
            ExchangeHistory.Instance.SaveExchangeData();
        }
        else
        {
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_ExchangeFailure"), null);
            // On failure, the newest history entry is dropped. That entry is expected to have been
            // added before the request was sent; with an empty list, RemoveAt(-1) throws.
            ExchangeHistory.Instance.m_exchangeLogList.RemoveAt(ExchangeHistory.Instance.m_exchangeLogList.Count - 1);
        }
        SDebug.Log(FishGameApp.Instance.DataCenter.HuafeiCard);

        if (NetGameDelegate.OnExchangeHuafeiResult != null)
        {
            NetGameDelegate.OnExchangeHuafeiResult(param);
        }
    }

    public static void OnOnlineResult(SC_Protocol.OnlineResult param)
    {
        // The review flag is true only for NotOnline. Every other type sets it to false.
        FishGameApp.Instance.DataCenter.IsReview = param.m_Type == SC_Protocol.OnlineResult.Type.NotOnline ? true : false;
    }

    /// <summary>
    /// Only the GoldCoin result marks the reward as taken and shows the box. When m_VipAward is
    /// non-zero, the VIP bonus line is added after a blank line. The event fires for every result.
    /// </summary>
    public static void OnNoticeLoginRewardResult(SC_Protocol.NoticeLoginRewardResult param)
    {
        SDebug.Log("OnNoticeLoginRewardResult!!!!!!!!!!!!");
        if (param.m_result == SC_Protocol.NoticeLoginRewardResult.Result.GoldCoin)
        {
            FishGameApp.Instance.DataCenter.LoginRewardState = NetPlayerData.Type.HaveGet;
            if (param.m_VipAward == 0)
            {
                UIRewardDialog.Instance.Show(UICommon.LocalizationStringFormat("UI_Box", param.m_num));
            }
            else
            {
                UIRewardDialog.Instance.Show(UICommon.LocalizationStringFormat("UI_Box", param.m_num) + "\n\n" + UICommon.LocalizationStringFormat("UI_VIPBox", param.m_VipAward));
            }
        }

        if (NetGameDelegate.OnNoticeLoginRewardResult != null)
        {
            NetGameDelegate.OnNoticeLoginRewardResult(param);
        }
    }

    public static void OnNoticeCanBuyGift(SC_Protocol.NoticeCanBuyGift param)
    {
        if (NetGameDelegate.OnNoticeCanBuyGift != null)
        {
            NetGameDelegate.OnNoticeCanBuyGift(param);
        }
    }

    public static void OnSynJieRiFish(SC_Protocol.SynJieRiFish param)
    {
        FishGroup.JieRiFish = param.m_fishType;
    }

    public static void OnSynLeadboard(SC_Protocol.SynLeadboard param)
    {
        FishGameApp.Instance.DataCenter.LeadBoardList = param.leadBoard;
    }

    /// <summary>
    /// Replaces the whole mail list. Entries are added in the dictionary's enumeration order, which
    /// is not sorted by id.
    /// </summary>
    public static void OnSynEmail(SC_Protocol.SynEmail param)
    {
        FishGameApp.Instance.DataCenter.EmailList.Clear();
        foreach (var id in param.emailDic.Keys)
        {
            FishGameApp.Instance.DataCenter.EmailList.Add(param.emailDic[id]);
        }
    }

    /// <summary>
    /// A reward dialog appears only for attachment results with a positive value. The event fires
    /// for every result.
    /// </summary>
    public static void OnOpenEmailResult(SC_Protocol.OpenEmailResult param)
    {
        if (param.m_Result == SC_Protocol.OpenEmailResult.Type.GetAttachments)
        {
            if (param.value > 0)
                UIRewardDialog.Instance.Show(UICommon.LocalizationStringFormat("UI_Box", param.value));
        }
        if (NetGameDelegate.OnOpenEmail != null)
        {
            NetGameDelegate.OnOpenEmail(param);
        }
    }
    #endregion
}
