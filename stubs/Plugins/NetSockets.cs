// Replacement for the game's customised NetSockets build: a TCP client whose every Send reaches the
// peer as one message. On the wire each message is a 4-byte little-endian length and the bytes.
// The three events are raised from the client's own socket thread.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace NetSockets
{
    public enum NetStoppedReason { kManual, kRequestLogOut, kServerLose, kException, kRemote }

    public class NetObject
    {
        public byte[] Data;
    }

    public class NetConnectedEventArgs : EventArgs { }

    public class NetDisconnectedEventArgs : EventArgs
    {
        public NetDisconnectedEventArgs(NetStoppedReason reason) { Reason = reason; }
        public NetStoppedReason Reason { get; private set; }
    }

    public class NetReceivedEventArgs<T> : EventArgs
    {
        public NetReceivedEventArgs(T data) { Data = data; }
        public T Data { get; private set; }
    }

    public delegate void NetConnectedEventHandler(object sender, NetConnectedEventArgs e);
    public delegate void NetDisconnectedEventHandler(object sender, NetDisconnectedEventArgs e);
    public delegate void NetReceivedEventHandler<T>(object sender, NetReceivedEventArgs<T> e);

    public static class NetFrame
    {
        public static void Write(Stream stream, byte[] data)
        {
            byte[] frame = new byte[4 + data.Length];
            BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 4), data.Length);
            Buffer.BlockCopy(data, 0, frame, 4, data.Length);
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>One whole message, or null when the stream ends.</summary>
        public static byte[] Read(Stream stream)
        {
            byte[] head = ReadExactly(stream, 4);
            if (head == null) return null;
            int length = BitConverter.ToInt32(head, 0);
            if (length < 0) throw new IOException("bad frame length");
            return ReadExactly(stream, length);
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return null;
                read += n;
            }
            return buffer;
        }
    }

    public class NetObjectClient
    {
        TcpClient tcp;
        NetworkStream stream;
        readonly object sendLock = new object();
        int stopping;
        NetStoppedReason stopReason;

        public event NetConnectedEventHandler OnConnected;
        public event NetDisconnectedEventHandler OnDisconnected;
        public event NetReceivedEventHandler<NetObject> OnReceived;

        public bool IsConnected { get { return tcp != null && tcp.Connected && stopping == 0; } }

        public bool TryConnect(string hostNameOrAddress, int port)
        {
            try
            {
                TcpClient c = new TcpClient();
                c.Connect(hostNameOrAddress, port);
                tcp = c;
                stream = c.GetStream();
                stopping = 0;
                Thread reader = new Thread(ReadLoop) { IsBackground = true, Name = "NetObjectClient" };
                if (OnConnected != null) OnConnected(this, new NetConnectedEventArgs());
                reader.Start(c);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        void ReadLoop(object state)
        {
            TcpClient c = (TcpClient)state;
            NetworkStream s = c.GetStream();
            try
            {
                byte[] data;
                while ((data = NetFrame.Read(s)) != null)
                    if (OnReceived != null) OnReceived(this, new NetReceivedEventArgs<NetObject>(new NetObject { Data = data }));
            }
            catch (Exception) { }
            Stop(c, NetStoppedReason.kRemote);
        }

        public void Send(byte[] data)
        {
            try { lock (sendLock) NetFrame.Write(stream, data); }
            catch (Exception) { if (tcp != null) Stop(tcp, NetStoppedReason.kException); }
        }

        public void Disconnect(NetStoppedReason reason)
        {
            if (tcp != null) Stop(tcp, reason);
        }

        void Stop(TcpClient c, NetStoppedReason reason)
        {
            if (c != tcp || Interlocked.Exchange(ref stopping, 1) == 1) return;
            stopReason = reason;
            try { c.Close(); } catch (Exception) { }
            if (OnDisconnected != null) OnDisconnected(this, new NetDisconnectedEventArgs(stopReason));
        }
    }
}
