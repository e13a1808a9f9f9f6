/*
 * Keeps one persistent game object that owns the socket client: connects on a worker thread,
 * encrypts outgoing data and decrypts incoming data when a session key is set, and splits received
 * buffers into packets queued on NetIf. Socket callbacks and the worker only write connectedState.
 * Update, on the main thread, reads it each frame, drives the dialogs, the scene reload and the
 * coroutines, then resets it to kNone. Initialize must run before any other call, because the
 * static client is created there.
 */
using NetSockets;
using NetCmd;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System;
using UnityEngine;

/// <summary>
/// 客户端网络相关
/// </summary>
namespace NetBox
{
    /// <summary>
    /// Carries the address into the thread-pool callback, which takes a single object argument.
    /// </summary>
    public class ServerInfo
    {
        public string ip;
        public int port;
    }
    public class ClientNetWork : MonoBehaviour
    {
        /// <summary>
        /// Callbacks set one of these values and Update handles it once, then resets it to kNone. A
        /// value written twice before the next frame is handled only once.
        /// </summary>
        private enum ConnectedState
        {
            kNone,              //无状态？
            kSuccess,           //当前连接状态为成功连接
            kServerError,       //服务器出错了 
            kDisConnected,      //因为网络等原因断线
            kManualDisConnected,// 手动断开网络
            kRequestLogOut,     //服务器踢号
        }

        /// <summary>
        /// Set by whichever of the timeout or a failed TryConnect happens first, so a single
        /// attempt raises kServerError only once. ConnectTiming resets it to false.
        /// </summary>
        private bool bFailedHandle = false;
        private ConnectedState connectedState = ConnectedState.kNone;

        static ClientNetWork instance;
        /// <summary>
        /// Created lazily on first access and kept across scene loads, so heartbeat coroutines and
        /// Update keep running after Application.LoadLevel.
        /// </summary>
        public static ClientNetWork Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("ClientNetWorkObj");
                    instance = go.AddComponent<ClientNetWork>();
                    DontDestroyOnLoad(go);
                }
                return instance;
            }
        }


        static NetObjectClient client;
        /// <summary>
        /// Replaces the static client with a fresh one and hooks its events. It also zeroes the
        /// heartbeat counter and the send-time queue, so a new session starts with no unanswered
        /// beats.
        /// </summary>
        public void Initialize()
        {
            client = new NetObjectClient();
            client.OnDisconnected += new NetDisconnectedEventHandler(client_OnDisconnected);
            client.OnReceived += new NetReceivedEventHandler<NetObject>(client_OnReceived);
            client.OnConnected += new NetConnectedEventHandler(client_OnConnected);
            iSendHeartPacketCount = 0;
            sendTimeList.Clear();
        }

        public bool IsConnected
        {
            get
            {
                return client.IsConnected;
            }
        }

        public void Connect2Server()
        {
            // StartCoroutine runs ConnectTiming up to its first yield at once, so bFailedHandle is
            // already false before the worker thread can set it.
            StartCoroutine("ConnectTiming", 15.0f);
            ServerInfo info = new ServerInfo();
            info.ip = FishGameApp.GameServer;
            info.port = FishGameApp.GamePort;
            // TryConnect blocks, so it runs on a thread-pool thread instead of the main thread.
            System.Threading.ThreadPool.QueueUserWorkItem(Connect2Server, info);
        }

        void Connect2Server(System.Object state)
        {
            ServerInfo info = state as ServerInfo;
            string ip = info.ip;
            int port = info.port;
            bool bTemp = client.TryConnect(ip, port);
            // When the timeout has already reported the failure, a late TryConnect failure is
            // ignored.
            if (!bTemp && !bFailedHandle)
            {
                bFailedHandle = true;
                connectedState = ConnectedState.kServerError;
            }
        }

        public void DisConnected(NetStoppedReason reason)
        {
            client.Disconnect(reason);
        }

        /// <summary>
        /// Gives the attempt 15 seconds. Update stops this coroutine by name when it handles
        /// kSuccess or kServerError, so it only reaches its check if neither was handled in time.
        /// </summary>
        IEnumerator ConnectTiming(float second)
        {
            bFailedHandle = false;
            yield return new WaitForSeconds(second);
            if (!client.IsConnected)
            {
                bFailedHandle = true;
                connectedState = ConnectedState.kServerError;
            }
        }

        public void Send(byte[] data)
        {
            // Disconnect clears NetSecretKey, so data is sent unencrypted until a new key is set.
            if (!string.IsNullOrEmpty(FishGameApp.Instance.NetSecretKey))
            {
                data = MD5Cryptography.MD5Encrypt(data, FishGameApp.Instance.NetSecretKey, "key" + FishGameApp.Instance.NetSecretKey);
            }
            client.Send(data);
        }

        void client_OnReceived(object sender, NetReceivedEventArgs<NetObject> e)
        {
            SDebug.Log("Client received");
            if (!string.IsNullOrEmpty(FishGameApp.Instance.NetSecretKey))
            {
                e.Data.Data = MD5Cryptography.MD5Decrypt(e.Data.Data, FishGameApp.Instance.NetSecretKey, "key" + FishGameApp.Instance.NetSecretKey);
            }
            try
            {
                // One received buffer may hold several packets back to back. Parse returns 1 for
                // the last one and 2 when more follow.
                int offset = 0;
                while (true)
                {
                    ParsePacket packet = new ParsePacket();
                    int flag = packet.Parse(e.Data.Data, offset);
                    SDebug.Log((Cmd_SC)packet.cmd);
                    if (flag == 1)
                    {
                        NetIf.Instance.AddPacket(packet);
                        break;
                    }
                    else if (flag == 2)
                    {
                        NetIf.Instance.AddPacket(packet);
                        // The next packet starts after this packet's length plus 10 bytes. For
                        // example, a length of 20 at offset 0 gives the next packet at offset 30.
                        offset += (int)packet.length + 10;
                    }
                    else
                    {
                        // Any other flag drops the rest of the buffer. Packets already queued stay
                        // queued.
                        SDebug.LogError("other!!!");
                        break;
                    }
                }
            }
            catch (Exception e1)
            {
                Debug.LogError(e1);
            }
        }

        void Update()
        {
            NetIf.Instance.Update();
            // Each branch resets the state before doing its work. kServerError and kSuccess stop
            // the connect timer. The three disconnect states stop the heartbeat.
            if (connectedState == ConnectedState.kServerError)
            {
                connectedState = ConnectedState.kNone;
                StopCoroutine("ConnectTiming");
                UISmallDialog.Instance.ShowDialog(UICommon.GetString("UI_Net_Error"), null, 26);
                UILoadingWidget.Instance.Hide();
            }
            else if (connectedState == ConnectedState.kDisConnected)
            {

                connectedState = ConnectedState.kNone;
                Instance.StopCoroutine("StartHeartBeat");
                // The dialog's OK button, not the disconnect itself, reloads the start scene.
                UIDisconnectedDialog.Instance.ShowDialogOnlyOKBtn( UICommon.GetString("UI_DisConnected"), () => 
                {
                    Application.LoadLevel("GameInitStart");
                }, 26);
                UILoadingWidget.Instance.Hide();
            }
            else if (connectedState == ConnectedState.kManualDisConnected)
            {
                connectedState = ConnectedState.kNone;
                Instance.StopCoroutine("StartHeartBeat");
                Application.LoadLevel("GameInitStart");
                UILoadingWidget.Instance.Hide();
            }
            else if (connectedState == ConnectedState.kSuccess)
            {
                StopCoroutine("ConnectTiming");
                connectedState = ConnectedState.kNone;
            }
            else if (connectedState == ConnectedState.kRequestLogOut)
            {
                connectedState = ConnectedState.kNone;
                Instance.StopCoroutine("StartHeartBeat");
                UILoadingWidget.Instance.Hide();
            }

            // While beats are unanswered, Ping shows the age of the oldest one, so it keeps rising
            // when replies are late.
            if (sendTimeList.Count > 0)
            {
                Ping = (int)(DateTime.Now - sendTimeList[0]).TotalMilliseconds;
            }
        }

        void client_OnDisconnected(object sender, NetDisconnectedEventArgs e)
        {
            SDebug.Log("Client disconnected");
            // kManual and kRequestLogOut get their own states. Every other reason, including
            // kServerLose, is treated as a network drop.
            if (e.Reason == NetStoppedReason.kManual)
            {
                // 手动请求
                connectedState = ConnectedState.kManualDisConnected;
            }
            else if (e.Reason == NetStoppedReason.kRequestLogOut)
            {
                connectedState = ConnectedState.kRequestLogOut;
            }
            else
            {
                // 因为网络问题
                connectedState = ConnectedState.kDisConnected;
            }
            // Every disconnect clears the login flag and the session key, so later Send and
            // receive calls skip encryption.
            FishGameApp.Instance.DataLogin.IsLogin = false;
            FishGameApp.Instance.NetSecretKey = string.Empty;
        }

        void client_OnConnected(object sender, NetConnectedEventArgs e)
        {
            SDebug.Log("Client connected");
            connectedState = ConnectedState.kSuccess;
        }

        //! 收到连接成功服务器返回
        public static void Client_OnConnectedResult(SC_Protocol.ConncetedServerResult param)
        {
            // The heartbeat starts only after the server reports success, not when the socket
            // connects.
            if (param.m_result == SC_Protocol.ConncetedServerResult.Result.kSuccess)
            {
                Instance.StartCoroutine("StartHeartBeat");
            }
        }

        //! Ping
        public static int Ping { get; set; }

        //! 发送了
        public static int iSendHeartPacketCount = 0;
        /// <summary>
        /// Send times in order, oldest first. Each reply is matched to the oldest entry.
        /// </summary>
        private static List<DateTime> sendTimeList = new List<DateTime>();
        //! 发送了
        public static void SendHeartBeat()
        {
            // The counter rises per beat sent and falls per reply. With beats 8 seconds apart and
            // no replies, calls at 0, 8, 16 and 24 seconds raise it to 4, and the call at 32
            // seconds disconnects.
            if (iSendHeartPacketCount > 3)
            {
                sendTimeList.Clear();
                client.Disconnect(NetStoppedReason.kServerLose);
                Instance.StopCoroutine("StartHeartBeat");
                return;
            }
            ++iSendHeartPacketCount;
            CS_Protocol.HeartBeat param = new CS_Protocol.HeartBeat();
            PackPacket packet = param.Pack();
            Instance.Send(packet.ByteArray());
            sendTimeList.Add( DateTime.Now);
        }

        //! 收到心跳返回包
        public static void ReciveHeartBeat(SC_Protocol.HeartBeat param)
        {
            SDebug.Log(iSendHeartPacketCount);

            // Measures the round trip against the oldest send and removes it. The counter is
            // decremented even when the queue is empty.
            if (sendTimeList.Count > 0)
            {
                Ping = (int)(DateTime.Now - sendTimeList[0]).TotalMilliseconds;
                sendTimeList.RemoveAt(0);
            }
            --iSendHeartPacketCount;
        }

        /// <summary>
        /// Repeats every 8 seconds while the client is connected. It is stopped by name in Update
        /// and in SendHeartBeat.
        /// </summary>
        IEnumerator StartHeartBeat()
        {
            while (client.IsConnected)
            {
                SDebug.LogWarning("SendHeartBeat!!!!!!");
                SendHeartBeat();
                yield return new WaitForSeconds(8.0f);
            }
        }

        void OnApplicationQuit()
        {
            // Uses the manual reason, so OnDisconnected maps it to kManualDisConnected.
            client.Disconnect(NetStoppedReason.kManual);
        }
    }
}
