// Stand-in for the game server: accepts the client on 127.0.0.1 and answers with the project's own
// protocol classes (filled in by the jobs that need it).
using System;
using System.Net;
using System.Net.Sockets;

public class GameServer
{
    readonly TcpListener listener;
    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public GameServer(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    public void Start() { listener.Start(); }
    public void Stop() { listener.Stop(); }
}
