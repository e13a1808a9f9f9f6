/*
 * Tests settings and shell features. These are the music volume surviving a reload of the settings
 * data and the reset to half, the quit prompt on Escape, the support window's feedback and copy
 * actions, and the help and web pages. Calls to the Android side are checked through the log list
 * AndroidJavaObject.calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void AMusicVolumeSetAndClosedIsBackAfterARestartAndResetSetsHalf()
    {
        Harness.LoginToHall();
        UIStateManage.SetState(UI_STATE.RoomWindow | UI_STATE.SettingWindow);
        // Moving the slider sets the BGMusic category at once, before the window is closed.
        Player.Type("UISetting", "musicSlider", "0.2");
        Assert.Equal(0.2f, AudioController.categoryVolumes["BGMusic"]);
        Object.FindObjectOfType<UISetting>().OnClickClose();
        // MusicVolume is overwritten and GameSettingData is constructed again, so 0.2 coming back
        // proves that closing saved it and loading restores it to both the setting and the audio
        // category.
        GameSettingData.MusicVolume = 0.9f;
        new GameSettingData();
        Assert.Equal(0.2f, GameSettingData.MusicVolume);
        Assert.Equal(0.2f, AudioController.categoryVolumes["BGMusic"]);

        Object.FindObjectOfType<UISetting>().OnClickResetBtn();
        Assert.Equal(0.5f, AudioController.categoryVolumes["Sound"]);
        Assert.Equal(0.5f, GameSettingData.MusicVolume);
    }

    [Fact]
    public void EscapeAsksToQuitAndOkEndsTheLoop()
    {
        Harness.BootToLogin();
        Input.keysDown.Add(KeyCode.Escape);
        Harness.Frames(1);
        Assert.True(Harness.Said("确定要退出游戏吗？"));
        // OK must pass QuitApplication to the Android side, and a one-second run with a never-true
        // condition must then return false.
        UIQuitDialog.Instance.OnClickOK();
        Assert.Contains("QuitApplication", AndroidJavaObject.calls);
        Assert.False(PlayerLoop.RunUntil(() => false, 1f));
    }

    [Fact]
    public void SupportShowsTheNumberTakesFeedbackAndCopiesThroughTheActivity()
    {
        Harness.LoginToHall();
        // The support number comes from the web server's settings and is written to a label during
        // login.
        Assert.True(Harness.Said("Label keFuTelephoneLabel: " + Harness.Web.Phone));
        UIStateManage.SetState(UI_STATE.RoomWindow | UI_STATE.SupportWindow);
        Object.FindObjectOfType<UISupport>().input.value = "炮打不出去";
        Object.FindObjectOfType<UISupport>().OnClickSubmit();
        Harness.Run(() => Harness.Said("反馈提交成功，谢谢！"));
        Object.FindObjectOfType<UIButtonEventHandle>().OnClickCopyWeixin();
        // Copying must make copyText and then showToastText the last two Android calls, in that
        // order.
        Assert.Equal(new[] { "copyText", "showToastText" }, AndroidJavaObject.calls.Skip(AndroidJavaObject.calls.Count - 2));
    }

    [Fact]
    public void HelpPagesShowAndTheWebPagesLoadTheirUrls()
    {
        Harness.LoginToHall();
        UIStateManage.SetState(UI_STATE.RoomWindow | UI_STATE.HelpWindow);
        UIHelp help = Object.FindObjectOfType<UIHelp>();
        help.OnClickShowFish();
        Assert.True(help.fishObj.activeSelf);
        // The fish page has one item for each fish marked m_bShowInHelp.
        Assert.Equal(GameConfigure.Instance.fishBaseInfo.Values.Count(f => f.m_bShowInHelp), Object.FindObjectsOfType<UIHelpItemScript>().Length);
        help.OnClickShowContact();
        Assert.True(help.contactObj.activeSelf);
        help.OnClickShowOrderQuery();
        Assert.True(help.orderQueryObj.activeSelf);

        UIButtonEventHandle buttons = Object.FindObjectOfType<UIButtonEventHandle>();
        buttons.OnClickNotice();
        buttons.OnClickMoreGame();
        // Both web views open; each URL carries an r= query, so only the prefix up to it is
        // matched.
        Harness.Run(() => Object.FindObjectsOfType<UniWebView>().Count(w => w.shown) == 2);
        Assert.True(Harness.Said("WebView load: http://notice.example/gamenotice?r="));
        Assert.True(Harness.Said("WebView load: http://games-portal.example/moregame?r="));
    }
}
