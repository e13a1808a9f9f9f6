/*
 * Exercises registration, login, logout and SDK login end to end: each test boots the client to
 * the login screen through Harness, types into named inputs of UI screens, calls their click
 * handlers or NetLogicFunc requests, and waits with Harness.Run for a condition. It then checks
 * the client's login data, the harness server's players and sessions, shown text through
 * Harness.Said, and the login file read back by a new GameLoginData. The last two tests call
 * CheckAccountFormat and GameLoginData directly, and the file test first points
 * PlayerLoop.SaveFolder at a fresh folder.
 */
using UnityEngine;
using Xunit;

public class AccountTests
{
    [Fact]
    public void RegisterThenLoginOpensTheHallWithTheSyncedPlayerAndSavesTheAccount()
    {
        Harness.BootToLogin();
        UIStateManage.SetState(UI_STATE.RegisterWindow);
        Player.Type("UILoginRegister", "inputAccount", "register01");
        Player.Type("UILoginRegister", "inputPsw", "pass01");
        Player.Type("UILoginRegister", "inputPswConfirm", "pass01");
        // Register and login happen on one click here; the wait ends once DataLogin.IsLogin is
        // true, and the account id must then match the id the server gave the new player.
        Object.FindObjectOfType<UILoginRegister>().OnClickRegisterLogin();
        Harness.Run(() => FishGameApp.Instance.DataLogin.IsLogin);

        ServerPlayer player = Harness.Game.Find("register01");
        Assert.Equal(player.id.ToString(), FishGameApp.Instance.DataLogin.AccountID);
        // A newly registered player is expected to start with 5000 gold, both in the client data
        // and on the hall's score label.
        Assert.Equal(5000UL, (ulong)FishGameApp.Instance.DataCenter.GetPlayerGoldCoin());
        Assert.True(UIStateManage.haveState(UI_STATE.Background));
        Assert.True(Harness.Said("Label scoreLabel: 5000"));
        // A new GameLoginData loads the saved login data, so these checks show the login flow
        // stored the account with its password and the last login kind.
        GameLoginData saved = new GameLoginData();
        Assert.Equal("pass01", saved.AllAccountDic["register01"]);
        Assert.Equal(LoginState.kAccountLogin, saved.LastLoginState);
    }

    [Fact]
    public void LoginFailuresAndALogoutDropTheConnectionQuietlyAndTheNextLoginWorks()
    {
        Harness.BootToLogin();
        UIStateManage.SetState(UI_STATE.NotFirstLoginWindow);
        // unsaved01 is not in the saved account list, so starting the game must not begin a login,
        // and the loading widget stays hidden.
        Player.Type("UILoginSelectAccount", "m_popupList", "unsaved01");
        Object.FindObjectOfType<UILoginSelectAccount>().OnClickStartGame();
        Assert.False(UILoadingWidget.Instance.gameObject.activeSelf);

        // The server's player list is changed under its state lock, and the null check keeps a
        // repeated setup from adding failing01 twice.
        lock (Harness.Game.state) if (Harness.Game.Find("failing01") == null)
        {
            ServerPlayer failing = new ServerPlayer { account = "failing01", password = "right01", id = 999 };
            failing.data.m_Name = string.Empty;
            Harness.Game.players.Add(failing);
        }
        FishGameApp.Instance.DataLogin.Account = "failing01";
        FishGameApp.Instance.DataLogin.Password = "wrong01";
        NetLogicFunc.RequestAccountLogin();
        // A wrong password, and then an unknown account, each show their own error text and are
        // followed by the client closing the connection.
        Harness.Run(() => Harness.Said("账号或密码错误"));
        Harness.Run(() => !NetBox.ClientNetWork.Instance.IsConnected);

        FishGameApp.Instance.DataLogin.Account = "nobody01";
        NetLogicFunc.RequestAccountLogin();
        Harness.Run(() => Harness.Said("账号不存在"));
        Assert.False(FishGameApp.Instance.DataLogin.IsLogin);
        Harness.Run(() => !NetBox.ClientNetWork.Instance.IsConnected);

        FishGameApp.Instance.DataLogin.Account = "failing01";
        FishGameApp.Instance.DataLogin.Password = "right01";
        NetLogicFunc.RequestAccountLogin();
        Harness.Run(() => FishGameApp.Instance.DataLogin.IsLogin);
        NetLogicFunc.RequestLogout();
        // Logout closes the connection and returns to the SDK login window.
        Harness.Run(() => !NetBox.ClientNetWork.Instance.IsConnected && UIStateManage.Instance.CurState == UI_STATE.ThirdSDKLoginWindow);
        Harness.Frames(5);
        // A few frames later, a second login with the same account and password succeeds.
        NetLogicFunc.RequestAccountLogin();
        Harness.Run(() => FishGameApp.Instance.DataLogin.IsLogin);
        // None of the deliberate disconnects above, failed logins or logout, may raise the
        // lost-connection text.
        Assert.False(Harness.Said("与服务器的连接已断开"));
    }

    [Fact]
    public void SdkLoginLogsInWithTheSdkAccountAndACancelLogsOutToTheSdkWindow()
    {
        Harness.BootToLogin();
        // FISH_SDK_ACCOUNT supplies the SDK account name; the finally block clears it even when an
        // assertion fails, so it cannot reach other tests.
        System.Environment.SetEnvironmentVariable("FISH_SDK_ACCOUNT", "sdkuser1");
        try
        {
            Object.FindObjectOfType<UILoginThirdSdk>().OnClickThirdSdkLogin();
            Harness.Run(() => FishGameApp.Instance.DataLogin.IsLogin);
            // The client user name is the SDK account with a BD_ prefix, while the server finds
            // the player under the plain name.
            Assert.Equal("BD_sdkuser1", FishGameApp.Instance.DataLogin.UserName);
            Assert.NotNull(Harness.Game.Find("sdkuser1").session);
        }
        finally { System.Environment.SetEnvironmentVariable("FISH_SDK_ACCOUNT", null); }

        // Calling Login again while logged in is expected to act as a cancel: the server session
        // ends, the client logs out back to the SDK window, and the Java side receives a Logout
        // call.
        BaiduSdkMgr.Instance.Login();
        Harness.Run(() => Harness.Game.Find("sdkuser1").session == null && !FishGameApp.Instance.DataLogin.IsLogin);
        Harness.Run(() => UIStateManage.Instance.CurState == UI_STATE.ThirdSDKLoginWindow);
        Assert.Contains("Logout", AndroidJavaObject.calls);
    }

    [Fact]
    public void AccountFormatIsCheckedBeforeAnythingIsSent()
    {
        // Each refusal shows its own message: a five-character account (below six), a space in the
        // account, a dot in the password, and an empty password.
        Assert.False(NetLogicFunc.CheckAccountFormat("abcde", "pass01"));
        Assert.True(Harness.Said("账号长度须为6到16位"));
        Assert.False(NetLogicFunc.CheckAccountFormat("abc def", "pass01"));
        Assert.True(Harness.Said("账号只能包含字母、数字、@和."));
        Assert.False(NetLogicFunc.CheckAccountFormat("me@mail.cn", "pass.01"));
        Assert.True(Harness.Said("密码只能包含字母和数字"));
        Assert.False(NetLogicFunc.CheckAccountFormat("me@mail.cn", ""));
        Assert.True(Harness.Said("请输入密码"));
        // A sixteen-character password is accepted, while the seventeen-character account on the
        // next line is refused as too long.
        Assert.True(NetLogicFunc.CheckAccountFormat("me@mail.cn", "abcdefABCDEF1234"));
        Assert.False(NetLogicFunc.CheckAccountFormat("abcdefghijklmnopq", "pass01"));
    }

    [Fact]
    public void LoginFileRoundTripKeepsAccountsAndCountsLoginTimesDown()
    {
        // A new folder per run means no login file exists yet, so the first GameLoginData reports
        // kFirstLogin.
        PlayerLoop.SaveFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fishgame-login-" + System.Guid.NewGuid().ToString("N"));
        GameLoginData first = new GameLoginData();
        Assert.Equal(LoginState.kFirstLogin, first.GetLoginState());
        first.Account = "round01";
        first.Password = "pass01";
        first.LastLoginState = LoginState.kAccountLogin;
        first.Add2AllAccountDic("round01", "pass01");
        // A guest entry with a null password still counts, so the reloaded dictionary holds two
        // accounts.
        first.Add2AllAccountDic("游客", null);
        first.SaveLoginData();
        // Saving sets LoginTimes to 3, and each later load lowers it by one: 2 after the second
        // instance, 1 after the third.
        Assert.Equal(3, GameLoginData.LoginTimes);

        GameLoginData second = new GameLoginData();
        Assert.Equal(LoginState.kAccountLogin, second.GetLoginState());
        Assert.Equal("round01", second.Account);
        Assert.Equal(2, second.AllAccountDic.Count);
        Assert.Equal(2, GameLoginData.LoginTimes);
        new GameLoginData();
        Assert.Equal(1, GameLoginData.LoginTimes);
    }
}
