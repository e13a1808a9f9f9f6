// Stand-in for the game's servers: one program with the config web server and the game server,
// on 127.0.0.1 only. Settings (environment variables):
//   FISH_WEB_PORT (8080), FISH_GAME_PORT (9100), FISH_UPDATE = none | optional | forced | broken | garbled,
//   FISH_NEW_YEAR = 1 for the news flag, FISH_PHONE = the support number,
//   FISH_ANNOUNCEMENT = the text that scrolls after login, FISH_HIDE_NEW_IAP = 1 for the login-reward
//   window after login instead of the gift packs, FISH_NO_HEARTBEAT = 1 to leave heartbeats unanswered, FISH_DROP_AFTER = seconds before each client is dropped.
using System;
using System.Threading;

public static class Program
{
    static string Setting(string name, string fallback)
    {
        string v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? fallback : v;
    }

    public static void Main(string[] args)
    {
        GameServer game = new GameServer(int.Parse(Setting("FISH_GAME_PORT", "9100")));
        game.AnswerHeartbeat = Setting("FISH_NO_HEARTBEAT", "0") != "1";
        game.DropAfterSeconds = float.Parse(Setting("FISH_DROP_AFTER", "0"));
        game.Announcement = Setting("FISH_ANNOUNCEMENT", game.Announcement);
        game.HideNewIap = Setting("FISH_HIDE_NEW_IAP", "0") == "1";
        game.Start();
        WebServer web = new WebServer(int.Parse(Setting("FISH_WEB_PORT", "8080")));
        web.UpdateState = Setting("FISH_UPDATE", "none");
        web.NewYear = Setting("FISH_NEW_YEAR", "0") == "1";
        web.Phone = Setting("FISH_PHONE", web.Phone);
        web.GamePort = game.Port;
        web.Start();
        Console.WriteLine("server stand-in: web on 127.0.0.1:" + web.Port + ", game on 127.0.0.1:" + game.Port + ", update " + web.UpdateState);
        Thread.Sleep(Timeout.Infinite);
    }
}
