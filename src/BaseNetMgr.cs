using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;

namespace MMNet
{
    /// <summary>
    /// Base of NetMgr: owns the socket, and on the main thread, in HandleMessage, reports the
    /// connect result through ConnectSuccess/ConnectFailed and hands every reply received since
    /// the last call to each callback that accepts its api: first the registered ones, then the
    /// current scene's.
    /// </summary>
    public class BaseNetMgr : TcpCallBack
    {
        protected NetSocketMgr m_NetSocketMgr;

        List<INetMessageCallback> m_CallBacks = new List<INetMessageCallback>();
        INetMessageCallback m_MsgCallback;
        ConcurrentQueue<NetMessage> m_Received = new ConcurrentQueue<NetMessage>();
        bool m_Connecting;

        public BaseNetMgr()
        {
            m_NetSocketMgr = new NetSocketMgr(this);
        }

        public virtual void ConnectSuccess()
        {
        }

        public virtual void ConnectFailed()
        {
        }

        public void Connect(string host, int port, ProtocolType type)
        {
            Close();
            m_Connecting = true;
            m_NetSocketMgr.Connect(host, port, type);
        }

        public bool _IsConnected()
        {
            return m_NetSocketMgr.Connected;
        }

        public void Close()
        {
            m_Connecting = false;
            m_NetSocketMgr.Close();
            m_Received = new ConcurrentQueue<NetMessage>();
        }

        public void RegisterMsgCallBack(INetMessageCallback callBack)
        {
            m_CallBacks.Add(callBack);
        }

        public void SetMsgCallback(INetMessageCallback callBack)
        {
            m_MsgCallback = callBack;
        }

        /// <summary>
        /// Called once a frame on the main thread. A request sent with handle_time_out that is
        /// still unanswered after its time means the server no longer answers: the link is closed,
        /// so _IsConnected turns false and NetMgr's reconnect paths take over.
        /// </summary>
        public void HandleMessage()
        {
            if (m_Connecting && m_NetSocketMgr.State != ConnectState.CONNNECTING)
            {
                m_Connecting = false;
                if (m_NetSocketMgr.Connected)
                    ConnectSuccess();
                else
                    ConnectFailed();
            }

            NetMessage msg;
            while (m_Received.TryDequeue(out msg))
            {
                m_NetSocketMgr.OnReply(msg.api);
                for (int i = 0; i < m_CallBacks.Count; i++)
                {
                    if (m_CallBacks[i].Accept(msg.api))
                        m_CallBacks[i].HandleMessage(msg);
                }
                if (m_MsgCallback != null && m_MsgCallback.Accept(msg.api))
                    m_MsgCallback.HandleMessage(msg);
            }

            if (m_NetSocketMgr.IsTimeOut())
                Close();
        }

        public void onMessageReceived(int api, byte[] msg)
        {
            m_Received.Enqueue(new NetMessage(api, msg));
        }

        public void onConnectionLost()
        {
            UnityEngine.Debug.Log("[BaseNetMgr]: connection lost");
        }
    }
}
