/*
 * Checks the client's network layer against the harness server and on its own: heartbeats and the
 * shared secret key, the reaction to a server drop and to an unreachable port, UIStateManage's
 * show and hide calls, NetIf's packet queue when a handler throws, ParsePacket's splitting of
 * joined buffers, and MD5Cryptography's round trip.
 */
using System.Linq;
using NetBox;
using UnityEngine;
using Xunit;

public class ConnectionTests
{
    [Fact]
    public void HeartbeatGoesRoundUnderTheServersKey()
    {
        int before = Harness.Game.heartbeats;
        Harness.LoginToHall();
        // Waits until the server has counted a new heartbeat and the client's
        // iSendHeartPacketCount is back to zero.
        Harness.Run(() => Harness.Game.heartbeats > before && ClientNetWork.iSendHeartPacketCount == 0);
        // The harness player's account is the device id; Single throws unless exactly one online
        // session has that account.
        Session session = Harness.Game.Online().Single(s => s.player.account == SystemInfo.deviceUniqueIdentifier);
        // Client and server must hold the same secret key for the session.
        Assert.Equal(session.key, FishGameApp.Instance.NetSecretKey);
        Assert.True(ClientNetWork.Ping >= 0);
        ClientNetWork.Instance.DisConnected(NetSockets.NetStoppedReason.kRequestLogOut);
    }

    [Fact]
    public void ServerDropShowsTheDisconnectedDialogWhoseOkReloadsGameInitStart()
    {
        Harness.LoginToHall();
        // After the server drops all sessions, the client shows the lost-connection text, logs out
        // and clears its secret key to an empty string.
        Harness.Game.DropAll();
        Harness.Run(() => Harness.Said("与服务器的连接已断开"));
        Assert.False(FishGameApp.Instance.DataLogin.IsLogin);
        Assert.Equal(string.Empty, FishGameApp.Instance.NetSecretKey);
        // OK on the dialog reloads the GameInitStart scene.
        UIDisconnectedDialog.Instance.OnClickOK();
        Harness.Run(() => Application.loadedLevelName == "GameInitStart");
    }

    /// <summary>
    /// Counts Show calls and keeps a visible flag, so the test can see which screens UIStateManage
    /// shows and hides.
    /// </summary>
    class CountingScreen : UIState
    {
        public int shows;
        public bool shown;
        public override void Show() { shows++; shown = true; }
        public override void Hide() { shown = false; }
    }

    [Fact]
    public void AddingAStateThatIsAlreadySetShowsNoScreenAgainAndSettingTheWindowAgainHidesWhatWasAdded()
    {
        UIStateManage.Instance.Initialize();
        CountingScreen tip = new GameObject("tip").AddComponent<CountingScreen>();
        CountingScreen gift = new GameObject("gift").AddComponent<CountingScreen>();
        UIStateManage.Register(UI_STATE.NetPingTip, tip);
        UIStateManage.Register(UI_STATE.Gift, gift);
        UIStateManage.SetState(UI_STATE.RoomWindow);
        // Adding Gift shows it; setting RoomWindow again is expected to hide it, which the last
        // assertion checks.
        UIStateManage.AddState(UI_STATE.Gift);
        UIStateManage.SetState(UI_STATE.RoomWindow);
        // NetPingTip is added twice and must be shown only once, even after Initialize runs again.
        UIStateManage.AddState(UI_STATE.NetPingTip);
        UIStateManage.AddState(UI_STATE.NetPingTip);
        UIStateManage.Instance.Initialize();
        Assert.Equal(1, tip.shows);
        Assert.False(gift.shown);
    }

    [Fact]
    public void ConnectingToNoServerShowsTheNetworkErrorDialog()
    {
        Harness.BootToLogin();
        // Nothing is expected to accept a connection on port 1, so quick login fails with the
        // network error text.
        FishGameApp.GamePort = 1;
        NetLogicFunc.RequestQuickLogin();
        Harness.Run(() => Harness.Said("网络连接失败，请检查网络后重试"));
        Assert.False(ClientNetWork.Instance.IsConnected);
    }

    [Fact]
    public void APacketWhoseHandlerThrowsIsDroppedAndTheNextIsHandledAndInitializeDropsOldListeners()
    {
        NetIf.Instance.Initialize();
        int beats = 0;
        NetIf.Instance.OnReciveHeartBeat = b => beats++;
        // A login-result packet with no body makes its handler throw; a parsed heartbeat is queued
        // behind it.
        NetIf.Instance.AddPacket(new ParsePacket { cmd = (ushort)NetCmd.Cmd_SC.kLoginResult });
        ParsePacket beat = new ParsePacket();
        beat.Parse(new SC_Protocol.HeartBeat().Pack().ByteArray());
        NetIf.Instance.AddPacket(beat);
        // The first Update throws on the bad packet, and the second handles the heartbeat alone,
        // so the bad packet was dropped and not retried.
        Assert.ThrowsAny<System.Exception>(() => NetIf.Instance.Update());
        NetIf.Instance.Update();
        Assert.Equal(1, beats);

        NetGameDelegate.OnNoticeUserHitFish += hit => { };
        // Initialize clears the static delegates, dropping listeners added before it.
        NetGameDelegate.Instance.Initialize();
        Assert.Null(NetGameDelegate.OnNoticeUserHitFish);
    }

    [Fact]
    public void ParsePacketSplitsJoinedPacketsAndRefusesAShortHead()
    {
        byte[] a = new CS_Protocol.RequestLeaveRoom().Pack().ByteArray();
        CS_Protocol.RequestChgCannon chg = new CS_Protocol.RequestChgCannon();
        chg.m_index = 7;
        byte[] b = chg.Pack().ByteArray();
        byte[] joined = a.Concat(b).ToArray();

        ParsePacket first = new ParsePacket();
        Assert.Equal((int)PacketErrorCode.PACKET_CHECK_OK, first.Parse(joined));
        Assert.Equal((ushort)NetCmd.Cmd_CS.kRequestLeaveRoom, first.cmd);
        ParsePacket second = new ParsePacket();
        // Parsing again from the first packet's body length plus the head length reads the second
        // packet; the result code expected there is PACKET_NOT_FULL.
        Assert.Equal((int)PacketErrorCode.PACKET_NOT_FULL, second.Parse(joined, (int)first.length + ParsePacket.HeadLength));
        Assert.Equal((ushort)NetCmd.Cmd_CS.kRequestChgCannon, second.cmd);
        // data[0] is the cannon index 7 packed into the request.
        Assert.Equal(7, second.data[0]);

        // Six bytes are refused as a short head, and a packet one byte short of its length is
        // refused with the same code and leaves data null.
        Assert.Equal((int)PacketErrorCode.PACKET_DEFRAGMENT, new ParsePacket().Parse(b.Take(6).ToArray()));
        ParsePacket cut = new ParsePacket();
        Assert.Equal((int)PacketErrorCode.PACKET_DEFRAGMENT, cut.Parse(b.Take(b.Length - 1).ToArray()));
        Assert.Null(cut.data);
    }

    [Fact]
    public void Md5CryptographyDecryptsWhatItEncryptsOnlyWithTheSameKey()
    {
        byte[] plain = new CS_Protocol.HeartBeat().Pack().ByteArray();
        byte[] cipher = MD5Cryptography.MD5Encrypt(plain, "k3y4abcd", "keyk3y4abcd");
        Assert.NotEqual(plain, cipher);
        Assert.Equal(plain, MD5Cryptography.MD5Decrypt(cipher, "k3y4abcd", "keyk3y4abcd"));
        // ThrowsAny around Assert.Equal passes whether decrypting with the wrong key throws or
        // returns different bytes.
        Assert.ThrowsAny<System.Exception>(() => Assert.Equal(plain, MD5Cryptography.MD5Decrypt(cipher, "otherkey", "keyotherkey")));
        // The 32-character digest comes back as upper-case hex.
        Assert.Equal("0CC175B9C0F1B6A831C399E269772661", MD5Cryptography.GetMd5Str32("a"));
    }
}
