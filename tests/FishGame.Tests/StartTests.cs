/*
 * Boots the game through the harness with the web server set up for each start case. These are a
 * normal start whose settings and config are read back into the client, an optional update
 * offering to continue, and a broken or garbled config offering to retry. Harness.Web is shared by
 * every test, so tests that change UpdateState set it back to none in finally.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootReachesTheLoginWindowWithTheServersSettings()
    {
        Harness.Web.UpdateState = "none";
        Harness.Web.Phone = "400-111-2222";
        Harness.Web.NewYear = true;
        // The config writes dot decimals, whatever the device's culture.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so values such as 0.3 and 0.08 below would be
        // misread if parsing followed the culture.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { Harness.BootToLogin(); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        Assert.True(Harness.Shown<UILoginThirdSdk>());

        Assert.True(Harness.Shown<UIBackground>() && Harness.Shown<UILogo>());
        Assert.False(Harness.Shown<UIRoom>() || Harness.Shown<UILoginFirst>());
        Assert.Equal(UI_STATE.ThirdSDKLoginWindow, UIStateManage.Instance.CurState);
        // The address and port come from the web server's reply, which the harness points at its
        // game server's port.
        Assert.Equal("127.0.0.1", FishGameApp.GameServer);
        Assert.Equal(Harness.Game.Port, FishGameApp.GamePort);
        Assert.Equal("400-111-2222", FishGameApp.Instance.KeFuTelephone);
        Assert.True(FishGameApp.Instance.NewVersion);

        GameConfigure cfg = GameConfigure.Instance;
        Assert.Equal(3, cfg.roomInfoDic.Count);
        Assert.Equal(10000, cfg.roomInfoDic[1].limit);
        Assert.Equal(FishType.BigShark20, cfg.roomInfoDic[0].m_bossType);
        Assert.Equal(4, cfg.roomCannonInfoDic[0].Count);
        Assert.True(cfg.roomCannonInfoDic[0][0].bRebound);
        Assert.Equal(0.3f, cfg.roomCannonInfoDic[0][0].fShotTime);
        Assert.Equal(0.08f, cfg.huafeiCfgDic[1].m_RefeshChance[0]);
        Assert.Equal(3, cfg.fishBaseInfo[FishType.Long19].m_iScore.Length);
        Assert.Equal("hot", cfg.iapInfoList[2].saleTag);
        // An item without a sale tag reads as null, not as an empty string.
        Assert.Null(cfg.iapInfoList[0].saleTag);
        Assert.Equal(2, cfg.huafeiCfgDic[1].m_typeList.Count);
        Assert.Equal(5, cfg.VipCfgDic.Count);
        Assert.Equal("欢迎来到捕鱼世界！", cfg.notificationInfoList[0].content);
    }

    [Fact]
    public void OptionalUpdateOffersContinueAndContinueReachesTheMainScene()
    {
        Harness.Web.UpdateState = "optional";
        try
        {
            Harness.Boot(() => Harness.Said("发现新版本，是否现在更新？"));
            Assert.NotEqual("UIMainScene", Application.loadedLevelName);
            // Cancel on the update dialog continues without updating.
            UIDialogWithTwoBtn.Instance.OnClickCancel();
            Harness.Run(() => Application.loadedLevelName == "UIMainScene");
        }
        finally { Harness.Web.UpdateState = "none"; }
    }

    [Fact]
    public void BrokenConfigOffersRetryAndRetryDownloadsAgain()
    {
        // Each bad reply is tried in turn; UpdateState is reset before OK, so the retry downloads
        // a good config and reaches the main scene.
        foreach (string reply in new[] { "broken", "garbled" })
        {
            Harness.Web.UpdateState = reply;
            try { Harness.Boot(() => Harness.Said("配置下载失败，是否重试？")); }
            finally { Harness.Web.UpdateState = "none"; }
            UIDialogWithTwoBtn.Instance.OnClickOK();
            Harness.Run(() => Application.loadedLevelName == "UIMainScene");
            Assert.Equal(Harness.Game.Port, FishGameApp.GamePort);
        }
    }
}
