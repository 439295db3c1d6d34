// Stand-in for the game's server, which can't be had. It listens on 127.0.0.1 on the game's port,
// reads the client's frames (MMNet.NetFrame) and answers each request with the reply api and
// message the client's handler reads (ApiCode: +100, +270, +300), computed from the request and
// from one record per player id kept in memory, checking costs against the data tables the client
// reads. The opponent in a match is always an AI. Coin and gem packs bought with money can't have
// their receipt verified here, so they are refused; Facebook link and unlink answer AUTH_FAILED.
// NetMgrTest.CreateTestServer starts it inside the game's process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Google.ProtocolBuffers;
using MMNet;
using UnityEngine;

namespace PoolServer
{
    public partial class GameServer
    {
        public const int PORT = 5678;

        class Session
        {
            public TcpClient client;
            public Stream stream;
            public PlayerRecord player;
            public Match match;
        }

        TcpListener m_Listener;
        readonly object m_Lock = new object();
        readonly List<Session> m_Sessions = new List<Session>();
        readonly Dictionary<string, PlayerRecord> m_Players = new Dictionary<string, PlayerRecord>();
        readonly System.Random m_Random = new System.Random();

        public void Start()
        {
            // The tables are read through the game's own classes, loaded by GameData.
            GameData.Load();
            m_Listener = new TcpListener(IPAddress.Loopback, PORT);
            m_Listener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Name = "GameServer";
            thread.Start();
        }

        public void Stop()
        {
            m_Listener.Stop();
            lock (m_Lock)
            {
                foreach (Session s in m_Sessions)
                    s.client.Close();
                m_Sessions.Clear();
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    Session session = new Session();
                    session.client = m_Listener.AcceptTcpClient();
                    session.stream = session.client.GetStream();
                    lock (m_Lock)
                        m_Sessions.Add(session);
                    Thread thread = new Thread(() => Serve(session));
                    thread.IsBackground = true;
                    thread.Name = "GameServer session";
                    thread.Start();
                }
            }
            catch (SocketException)
            {
                // Stop closes the listener.
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
                // Stopped between two accepts.
            }
        }

        void Serve(Session session)
        {
            try
            {
                int api;
                long transactionId;
                byte[] content;
                while (NetFrame.Read(session.stream, out api, out transactionId, out content))
                {
                    lock (m_Lock)
                    {
                        try
                        {
                            Handle(session, api, transactionId, content);
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("[GameServer]: request " + api + " failed: " + e);
                        }
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
            catch (ObjectDisposedException)
            {
            }
            // A session dropped in a match stays listed, its match kept for the player's next login.
            lock (m_Lock)
                if (session.match == null)
                    m_Sessions.Remove(session);
            session.client.Close();
        }

        /// <summary>
        /// Answers a request of the given api with its reply api.
        /// </summary>
        void Reply(Session session, int api, long transactionId, IMessageLite msg)
        {
            Send(session, NetFrame.ReplyApi(api), transactionId, msg);
        }

        void Send(Session session, int replyApi, long transactionId, IMessageLite msg)
        {
            NetFrame.Write(session.stream, replyApi, transactionId, msg == null ? new byte[0] : msg.ToByteArray());
        }

        static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
