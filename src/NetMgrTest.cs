/// <summary>
/// Starts and stops the stand-in for the game's server (stubs/GameServer) on this machine, in the
/// game's process; the client reaches it when NetMgr.SEVER is 127.0.0.1 (POOL_SERVER).
/// </summary>
public class NetMgrTest
{
    private static NetMgrTest _instance;

    private PoolServer.GameServer m_Server;

    public static NetMgrTest Instance()
    {
        if (_instance == null)
        {
            _instance = new NetMgrTest();
        }
        return _instance;
    }

    /// <summary>
    /// A second call while the server runs does nothing.
    /// </summary>
    public void CreateTestServer()
    {
        if (m_Server != null)
        {
            return;
        }
        // Kept only once started, so a failed start (a busy port) can be tried again.
        PoolServer.GameServer server = new PoolServer.GameServer();
        server.Start();
        m_Server = server;
    }

    public void Colse()
    {
        if (m_Server == null)
        {
            return;
        }
        m_Server.Stop();
        m_Server = null;
    }
}
