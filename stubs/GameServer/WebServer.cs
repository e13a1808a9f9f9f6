// Stand-in for the game's config web server (reached through http_proxy): answers
// .../ServerInfoCfg.php with Base64 of Configure text, .../NewYearUrl.php with the news flag and
// .../PhoneNum.php with the support number, and takes feedback (.../feedback.php answers "1"). Plain HTTP/1.1 on 127.0.0.1, one request a connection.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class WebServer
{
    readonly TcpListener listener;
    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
    /// <summary>none, optional, forced, broken (an empty reply) or garbled (a reply that is not Base64).</summary>
    public string UpdateState = "none";
    public string UpdateUrl = "http://127.0.0.1/update.apk";
    public bool NewYear;
    public string Phone = "400-800-1234";
    public int GamePort;

    public WebServer(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    public void Start()
    {
        Accept(listener, c => ThreadPool.QueueUserWorkItem(_ => Serve(c)));
    }

    /// <summary>Starts a listener and hands each client it accepts on, until it is stopped.</summary>
    public static void Accept(TcpListener listener, Action<TcpClient> accepted)
    {
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); } catch (Exception) { return; }
                accepted(c);
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Stop(); }

    /// <summary>The reply body for a request path (the query is ignored).</summary>
    public string Answer(string path)
    {
        if (path.EndsWith("/ServerInfoCfg.php"))
        {
            if (UpdateState == "broken") return string.Empty;
            if (UpdateState == "garbled") return "<html>502</html>";
            string update = UpdateState == "forced" ? "1" : UpdateState == "optional" ? "2" : "0";
            string cfg = "[ServerInfo]\n" +
                "Update = " + update + "," + UpdateUrl + "\n" +
                "GameServer = 127.0.0.1," + GamePort + "\n" +
                "FeedbackServerUrl = http://127.0.0.1:" + Port + "/feedback.php\n";
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cfg));
        }
        if (path.EndsWith("/NewYearUrl.php")) return NewYear ? "1" : "0";
        if (path.EndsWith("/PhoneNum.php")) return Phone;
        if (path.EndsWith("/feedback.php")) return "1";
        return null;
    }

    void Serve(TcpClient c)
    {
        using (c)
        {
            try
            {
                NetworkStream s = c.GetStream();
                StreamReader reader = new StreamReader(s, Encoding.ASCII);
                string requestLine = reader.ReadLine();
                if (requestLine == null || requestLine.Split(' ').Length < 2) return;
                int length = 0;
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(line.Substring(15).Trim());
                char[] body = new char[length];
                for (int read = 0; read < length;) { int n = reader.Read(body, read, length - read); if (n <= 0) break; read += n; }
                string target = requestLine.Split(' ')[1];
                string path = target.StartsWith("http") ? new Uri(target).AbsolutePath : target.Split('?')[0];
                string answer = Answer(path);
                Console.WriteLine("web: " + requestLine.Split(' ')[0] + " " + path + (answer == null ? " -> 404" : ""));
                byte[] data = Encoding.UTF8.GetBytes(answer ?? "not found");
                string head = "HTTP/1.1 " + (answer == null ? "404 Not Found" : "200 OK") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
                byte[] h = Encoding.ASCII.GetBytes(head);
                s.Write(h, 0, h.Length);
                s.Write(data, 0, data.Length);
            }
            catch (Exception e) { Console.WriteLine("web: " + e.Message); }
        }
    }
}
