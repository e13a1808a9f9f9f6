/*
 * Exchanges phone-credit cards for a top-up. The server's card count is raised to 15 and pushed to
 * the client, then an item the player cannot afford and one it can are tried. The submit form
 * rejects a malformed number, and the accepted exchange appears in the exchange log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PhoneCreditTests
{
    [Fact]
    public void CardsAreExchangedForATopUpThatTheLogKeeps()
    {
        Harness.LoginToHall();
        ServerPlayer me = Harness.Game.Find(SystemInfo.deviceUniqueIdentifier);
        // The count is changed and sent under Game.state's lock, the same way the other tests
        // touch server data.
        lock (Harness.Game.state) { me.data.m_iHuafeiCard = 15; Harness.Game.SendPlayerData(me); }
        Harness.Run(() => FishGameApp.Instance.DataCenter.HuafeiCard == 15);
        Object.FindObjectOfType<UIButtonEventHandle>().OnClickHuafeiBtn();
        UIHuafeiItem[] items = Object.FindObjectsOfType<UIHuafeiItem>();
        Assert.Equal(3, items.Length);
        items[1].OnClickGetHuafei();
        Assert.True(Harness.Said("话费券不足"));
        items[0].OnClickGetHuafei();
        UIHuafei huafei = Object.FindObjectOfType<UIHuafei>();
        Assert.True(huafei.inputObj.activeSelf);

        UIHuafeiSubmit submit = Object.FindObjectOfType<UIHuafeiSubmit>();
        Player.Type("UIHuafeiSubmit", "input0", "1380013800x");
        Player.Type("UIHuafeiSubmit", "input1", "1380013800x");
        submit.OnSubmitBtn();
        Assert.True(Harness.Said("请输入正确的手机号码"));
        Player.Type("UIHuafeiSubmit", "input0", "13800138000");
        Player.Type("UIHuafeiSubmit", "input1", "13800138000");
        submit.OnSubmitBtn();
        Harness.Run(() => Harness.Said("兑换成功，话费将在24小时内到账"));
        // 15 cards less the 10 taken by the first item leaves 5, on both the client and the
        // server.
        Assert.Equal(5, (long)FishGameApp.Instance.DataCenter.HuafeiCard);
        Assert.Equal(5u, (uint)me.data.m_iHuafeiCard);

        // Clearing the list first means Single proves that the log button loads exactly one entry.
        ExchangeHistory.Instance.m_exchangeLogList.Clear();
        huafei.OnClickExchangeLogBtn();
        Assert.Equal("13800138000", ExchangeHistory.Instance.m_exchangeLogList.Single().tel);
        Assert.True(Harness.Said("手机号：13800138000"));
    }
}
