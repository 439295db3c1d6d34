/*
 * Grades connection quality from heartbeat round trips through NetMgr. Two repeating SimpleTimers,
 * advanced by Update, run side by side. Every 6 seconds one sends a heartbeat and stamps the send
 * time, and every 7 seconds the other counts a miss and regrades. OnReceiveHeartbeat clears the
 * miss count, records both stamps and restarts both timers. So as long as each reply arrives under
 * a second after its request, the 7-second timer never fires.
 */
using UnityEngine;

//网络状态管理器
public class NetQualityMgrByHeartbeat
{
    private NetMgr m_NetMgr;

    private int m_MaxUnreachableTimes = 3;//此次为3 ，否则问题严重
    private float m_CheckInterval = 6;//秒 ->若是是7秒可以会发生 心跳早，超时判定早的问题

    //心跳检测定时器
    private SimpleTimer m_HeartbeatCheckTimer;//定时给服务器端发送心跳请求
    private SimpleTimer m_UnReachableCheckTimer;//定时检测服务器是否不可达

    private float m_Delay = 1f;

    private long m_SendHeartbeatTime;
    private long m_ReceiveHeartbeatTime;
    private int m_UnreachableTimes = 0; //服务器不可达次数

    private NetQualityState m_NetQualityState = NetQualityState.BEST;
    private DisConnectReason m_DisConnectReson = DisConnectReason.NONE;


    public float M_Delay
    {
        get 
        {
            // The delay is recomputed from the two stamps on every read, in
            // TimeUtil.CurrentTimeMills units.
            m_Delay = m_ReceiveHeartbeatTime - m_SendHeartbeatTime;
            return m_Delay;
        }
    }

    public NetQualityState M_NetQualityState
    {
        get { return m_NetQualityState; }
    }

    public DisConnectReason M_DisConnectReson
    {
        get { return m_DisConnectReson; }
    }

    public NetQualityMgrByHeartbeat(NetMgr netMgr)
    {
        this.m_NetMgr = netMgr;
        this.Init();
    }

    
    private void Init()
    {
        this.InitTimer();
    }
    private void InitTimer()
    {
        this.m_HeartbeatCheckTimer = new SimpleTimer(m_CheckInterval, true);
        m_HeartbeatCheckTimer.OnTime += this.OnHeartbeatCheck;
        m_HeartbeatCheckTimer.Init();
        m_HeartbeatCheckTimer.Restart(false);

        this.m_UnReachableCheckTimer = new SimpleTimer(m_CheckInterval + 1, true);
        m_UnReachableCheckTimer.OnTime += this.OnUnReachableCheck;
        m_UnReachableCheckTimer.Init();
        m_UnReachableCheckTimer.Restart(false);
    }
    /// <summary>
    /// 每隔m_CheckInterval秒给服务器发送一次心跳请求
    /// </summary>
    private void OnHeartbeatCheck()
    {
        m_NetMgr.HeartbeatRequest();
        m_SendHeartbeatTime = TimeUtil.CurrentTimeMills();//下一次发送请求覆盖之
    }

    private void OnUnReachableCheck()
    {
         // The receive stamp is set to now, so after a miss the delay measures the time since the
         // last send. For example, at 14 s after a restart the send was at 12 s, giving about
         // 2000, which is BAD.
         m_UnreachableTimes ++ ;
         m_ReceiveHeartbeatTime = TimeUtil.CurrentTimeMills();//下一次发送请求覆盖之
         Handle(); 
    }


    /// <summary>
    /// 收到服务器端返回的心跳数据
    /// </summary>
    public void OnReceiveHeartbeat(long startTime)
    {
        m_UnreachableTimes = 0;
        // The send time comes from the reply's startTime, so the delay matches the request this
        // reply answers.
        m_SendHeartbeatTime = startTime;
        m_ReceiveHeartbeatTime = TimeUtil.CurrentTimeMills();
        m_HeartbeatCheckTimer.Restart(false);
        m_UnReachableCheckTimer.Restart(false);
        Handle();
    }

    /// <summary>
    /// 恢复连接
    /// </summary>
    public void ResetCheck()
    {
        this.m_UnreachableTimes = 0;
        this.m_SendHeartbeatTime = TimeUtil.CurrentTimeMills();
        this.m_ReceiveHeartbeatTime = TimeUtil.CurrentTimeMills();
        this.m_HeartbeatCheckTimer.Restart(false);
        this.m_UnReachableCheckTimer.Restart(false);
        // Both stamps share one instant, so M_Delay reads 0. The state starts at BAD and is not
        // regraded until the next timer or reply.
        m_NetQualityState = NetQualityState.BAD;
    }

    public void Update()
    {
        //检查是否超时
        if (m_HeartbeatCheckTimer != null)
        {
            m_HeartbeatCheckTimer.Update();
        }
        if (m_UnReachableCheckTimer != null)
        {
            m_UnReachableCheckTimer.Update();
        }

        
        
    }

    /// <summary>
    /// 根据超时，不可达计数以及大概延时，来设定网络状态
    /// </summary>
    private void Handle()
    {
        // Three or more misses is WORST. Exactly one is BAD. Zero or two misses fall through to
        // the delay bands, so a second miss may still grade GOOD or BEST if the delay is small.
        if (m_UnreachableTimes >= m_MaxUnreachableTimes)
        {
            m_NetQualityState = NetQualityState.WORST;
            m_DisConnectReson = DisConnectReason.SERVER_UNREACHABLE;
        }
        else if (m_UnreachableTimes == 1)
        {
            m_NetQualityState = NetQualityState.BAD;
        }
        else
        {
             if (M_Delay > 1000)
            {
                m_NetQualityState = NetQualityState.BAD;
            }
            else if(M_Delay > 300)
            {
                m_NetQualityState = NetQualityState.GOOD;
            }
            else
            {
                m_NetQualityState = NetQualityState.BEST;
            } 
        }
    }

    /// <summary>
    /// 根据qualityState转换为png资源id
    /// </summary>
    /// <returns></returns>
    public int GetQualityStateId()
    {
        //对应
        if (m_NetQualityState == NetQualityState.BEST)
            return 1;
        else
            return (int)m_NetQualityState;
    }

    


    
}
