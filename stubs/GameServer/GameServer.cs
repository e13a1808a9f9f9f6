// Stand-in for the game server: on 127.0.0.1, sends ConncetedServerResult with a fresh key in the
// clear, then reads each framed request, decrypts it with the project's MD5Cryptography and that key,
// unpacks it with the project's CS_Protocol class for its command and answers with the project's
// SC_Protocol classes, encrypted the same way. State (accounts, players, rooms, mail, leaderboard) is
// kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetBox;
using NetCmd;
using NetSockets;

public partial class GameServer
{
    readonly TcpListener listener;
    readonly List<Session> sessions = new List<Session>();
    public readonly object state = new object();
    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
    /// <summary>Setting: heartbeats are read but not answered (the client then drops the connection).</summary>
    public bool AnswerHeartbeat = true;
    /// <summary>Setting: each client is dropped this many seconds after it connects (0: never).</summary>
    public float DropAfterSeconds;
    public int MaxRegisterPerDevice = 5;

    public GameServer(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    public void Start()
    {
        WebServer.Accept(listener, c =>
        {
            Session s = new Session(this, c);
            lock (sessions) sessions.Add(s);
            new Thread(s.Run) { IsBackground = true }.Start();
        });
    }

    public void Stop() { listener.Stop(); DropAll(); }

    /// <summary>Closes every client connection (as a server that goes away would).</summary>
    public void DropAll()
    {
        lock (sessions) foreach (Session s in sessions.ToList()) s.Close();
    }

    internal void Ended(Session s)
    {
        lock (sessions) sessions.Remove(s);
        lock (state) Offline(s);
    }

    public int heartbeats;

    public IEnumerable<Session> Online() { lock (sessions) return sessions.Where(s => s.player != null).ToList(); }

    public static void Log(string line) { Console.WriteLine("game: " + line); }

    internal void Handle(Session s, ParsePacket packet)
    {
        Cmd_CS cmd = (Cmd_CS)packet.cmd;
        lock (state)
        {
            switch (cmd)
            {
                case Cmd_CS.kHeartBeat:
                    if (AnswerHeartbeat) { heartbeats++; s.Send(new SC_Protocol.HeartBeat()); }
                    break;
                default:
                    if (!HandleJob(s, cmd, packet.data)) Log("no answer for " + cmd);
                    break;
            }
        }
    }

    /// <summary>Unpacks a request body into its CS_Protocol class.</summary>
    internal static T Read<T>(byte[] data) where T : BaseProtocol, new()
    {
        T p = new T();
        if (!p.UnPack(data ?? new byte[0])) throw new InvalidOperationException("bad " + typeof(T).Name);
        return p;
    }
}

/// <summary>One connected client.</summary>
public class Session
{
    readonly GameServer server;
    readonly TcpClient tcp;
    readonly object sendLock = new object();
    public readonly string key;
    public ServerPlayer player;
    int closed;
    Timer dropTimer;

    public Session(GameServer server, TcpClient tcp)
    {
        this.server = server;
        this.tcp = tcp;
        key = Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    public void Run()
    {
        try
        {
            SC_Protocol.ConncetedServerResult hello = new SC_Protocol.ConncetedServerResult();
            hello.m_result = SC_Protocol.ConncetedServerResult.Result.kSuccess;
            hello.m_key = key;
            Write(hello.Pack().ByteArray());
            if (server.DropAfterSeconds > 0)
                dropTimer = new Timer(_ => Close(), null, (int)(server.DropAfterSeconds * 1000), Timeout.Infinite);
            byte[] frame;
            while ((frame = NetFrame.Read(tcp.GetStream())) != null)
            {
                byte[] plain = MD5Cryptography.MD5Decrypt(frame, key, "key" + key);
                for (int offset = 0; offset < plain.Length;)
                {
                    ParsePacket packet = new ParsePacket();
                    int flag = packet.Parse(plain, offset);
                    if (packet.data == null) break;
                    server.Handle(this, packet);
                    if (flag != (int)PacketErrorCode.PACKET_CHECK_OK) break;
                    offset += (int)packet.length + ParsePacket.HeadLength;
                }
            }
        }
        catch (Exception e) { if (closed == 0) GameServer.Log("client: " + e.Message); }
        Close();
    }

    public void Send(BaseProtocol message)
    {
        Write(MD5Cryptography.MD5Encrypt(message.Pack().ByteArray(), key, "key" + key));
    }

    void Write(byte[] data)
    {
        try { lock (sendLock) NetFrame.Write(tcp.GetStream(), data); }
        catch (Exception) { Close(); }
    }

    public void Close()
    {
        if (Interlocked.Exchange(ref closed, 1) == 1) return;
        try { tcp.Close(); } catch (Exception) { }
        server.Ended(this);
    }
}
