using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace MMNet
{
    /// <summary>
    /// The socket under BaseNetMgr. Connect opens the link on a background thread, which then reads
    /// frames and hands each to the TcpCallBack; Send writes on the caller's thread and drops the
    /// request while the link is down. Requests sent with handle_time_out wait for their reply api
    /// until time_time_out milliseconds have passed.
    /// </summary>
    public class NetSocketMgr
    {
        TcpCallBack m_CallBack;
        Socket m_Socket;
        NetworkStream m_Stream;
        int m_Generation;
        volatile ConnectState m_State = ConnectState.NONE;
        readonly object m_Lock = new object();

        struct Waiting
        {
            public int replyApi;
            public long deadline;
        }
        List<Waiting> m_Waiting = new List<Waiting>();

        public NetSocketMgr(TcpCallBack callBack)
        {
            m_CallBack = callBack;
        }

        public ConnectState State
        {
            get { return m_State; }
        }

        public bool Connected
        {
            get { return m_State == ConnectState.CONNECTEDSUCESS; }
        }

        public void Connect(string host, int port, ProtocolType type)
        {
            Close();
            Socket socket = new Socket(SocketType.Stream, type);
            int generation;
            lock (m_Lock)
            {
                generation = m_Generation;
                m_Socket = socket;
                m_State = ConnectState.CONNNECTING;
            }
            Thread thread = new Thread(() => Run(socket, host, port, generation));
            thread.IsBackground = true;
            thread.Name = "MMNet " + host + ":" + port;
            thread.Start();
        }

        void Run(Socket socket, string host, int port, int generation)
        {
            NetworkStream stream = null;
            try
            {
                socket.Connect(host, port);
                stream = new NetworkStream(socket, false);
            }
            catch (Exception)
            {
                socket.Close();
                lock (m_Lock)
                {
                    if (generation == m_Generation)
                        m_State = ConnectState.CONNECTEDFAILED;
                }
                return;
            }

            lock (m_Lock)
            {
                if (generation != m_Generation)
                {
                    socket.Close();
                    return;
                }
                m_Stream = stream;
                m_State = ConnectState.CONNECTEDSUCESS;
            }

            try
            {
                int api;
                long transactionId;
                byte[] content;
                while (NetFrame.Read(stream, out api, out transactionId, out content))
                    m_CallBack.onMessageReceived(api, content);
            }
            catch (Exception)
            {
                // A closed or broken socket ends the read the same way as the server hanging up.
            }

            socket.Close();
            bool lost;
            lock (m_Lock)
            {
                lost = generation == m_Generation;
                if (lost)
                {
                    m_Stream = null;
                    m_State = ConnectState.NONE;
                }
            }
            if (lost)
                m_CallBack.onConnectionLost();
        }

        public void Send(RequestMessage msg)
        {
            NetworkStream stream = m_Stream;
            if (m_State != ConnectState.CONNECTEDSUCESS || stream == null)
                return;
            try
            {
                NetFrame.Write(stream, msg.api, msg.transaction_id, msg.content);
            }
            catch (Exception)
            {
                // The reader thread sees the broken socket and reports the loss.
                m_Socket.Close();
                return;
            }
            if (msg.handle_time_out)
            {
                Waiting w;
                w.replyApi = NetFrame.ReplyApi(msg.api);
                w.deadline = Environment.TickCount64 + msg.time_time_out;
                m_Waiting.Add(w);
            }
        }

        /// <summary>
        /// A reply arrived: the requests waiting for its api are answered.
        /// </summary>
        public void OnReply(int api)
        {
            m_Waiting.RemoveAll(w => w.replyApi == api);
        }

        /// <summary>
        /// True once a request that asked for timeout handling has waited past its time.
        /// </summary>
        public bool IsTimeOut()
        {
            long now = Environment.TickCount64;
            return m_Waiting.Exists(w => now > w.deadline);
        }

        public void Close()
        {
            lock (m_Lock)
            {
                m_Generation++;
                if (m_Socket != null)
                    m_Socket.Close();
                m_Socket = null;
                m_Stream = null;
                m_State = ConnectState.NONE;
            }
            m_Waiting.Clear();
        }
    }
}
