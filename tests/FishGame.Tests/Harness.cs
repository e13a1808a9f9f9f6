using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The server stand-in on free loopback ports, and the game booted on the engine stand-in as the start program does.</summary>
public static class Harness
{
    public static readonly WebServer Web;
    public static readonly GameServer Game;

    static Harness()
    {
        Game = new GameServer(0);
        Game.Start();
        Web = new WebServer(0);
        Web.GamePort = Game.Port;
        Web.Start();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Web.Port);
        PlayerLoop.SaveFolder = Path.Combine(Path.GetTempPath(), "fishgame-tests-" + Guid.NewGuid().ToString("N"));
        PlayerLoop.echo = false;
        AssetTable.Fill();
    }

    /// <summary>Boots from FirstScene and runs until the condition holds (fails after the time is up).</summary>
    public static void Boot(Func<bool> until, float seconds = 10f)
    {
        // The last run's connection ends before the next starts, so its disconnect cannot land in the new run.
        try { NetBox.ClientNetWork.Instance.DisConnected(NetSockets.NetStoppedReason.kRequestLogOut); } catch (NullReferenceException) { }
        Game.DropAll();
        PlayerLoop.Reset();
        // Screens of the last run that were destroyed while shown never unsubscribed.
        foreach (System.Reflection.FieldInfo f in typeof(NetGameDelegate).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        PlayerLoop.Boot("FirstScene");
        Run(until, seconds);
    }

    public static void Run(Func<bool> until, float seconds = 10f)
    {
        bool done = PlayerLoop.RunUntil(until, seconds);
        Assert.True(done && PlayerLoop.errors.Count == 0, (done ? "errors" : "timed out") + "; transcript:\n" + string.Join("\n", PlayerLoop.transcript));
    }

    public static void Frames(int count) { for (int i = 0; i < count; i++) PlayerLoop.Frame(0.02f); }

    public static bool Said(string text) { lock (PlayerLoop.transcript) return PlayerLoop.transcript.Exists(l => l.Contains(text)); }

    public static bool Shown<T>() where T : UIState
    {
        T screen = UnityEngine.Object.FindObjectOfType<T>();
        return screen != null && screen.m_child.gameObject.activeInHierarchy;
    }

    /// <summary>Boots to the main scene with its screens started (the login window shown).</summary>
    public static void BootToLogin()
    {
        Boot(() => Application.loadedLevelName == "UIMainScene");
        Frames(2);
    }

    /// <summary>Logs a new guest (a fresh device id) into the room window.</summary>
    public static void LoginToHall()
    {
        Environment.SetEnvironmentVariable("FISH_DEVICE_ID", "test-device-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        BootToLogin();
        NetLogicFunc.RequestQuickLogin();
        Harness.Run(() => FishGameApp.Instance.DataLogin.IsLogin);
        UIStateManage.SetState(UI_STATE.RoomWindow);
        Harness.Frames(2);
    }

    public static UIRoomItem[] Rooms()
    {
        return UnityEngine.Object.FindObjectsOfType<UIRoomItem>().OrderBy(r => r.itemInfo.index).ToArray();
    }
}
