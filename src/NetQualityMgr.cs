/*
 * Grades connection quality from UnityEngine.Ping samples and exposes the grade, the last delay
 * and a disconnect reason. A repeating one-second SimpleTimer, advanced by Update, calls Check.
 * Check either starts a ping or polls the running one, then calls Handle to recompute the state
 * from the timeout count, the unreachable count and the delay. On the first missed poll and on the
 * first unreachable result it also sends a heartbeat through NetMgr.
 */
using UnityEngine;

//网络状态管理器
public class NetQualityMgr
{
    private int m_MaxUnreachableTimes = 2;  //最大服务器可能不可达
    
    private string m_ServerIP;

    private SimpleTimer m_Timer;  //1秒检测一次

    private Ping m_Ping;
    private bool m_IsPinging = false;


    /// <summary>
    /// ping的请求时间
    /// </summary>
    private float m_Delay = 1f;
    public float M_Delay
    {
        get { return m_Delay; }
    }
    private int maxTimeoutTimes = 5;
    private int m_UnreachableTimes = 0; //服务器不可达次数
    private int m_TimeOutTimes = 0; //超时次数
    private NetQualityState m_NetQualityState = NetQualityState.BEST;
    public NetQualityState M_NetQualityState
    {
        get { return m_NetQualityState; }
    }

    private DisConnectReason m_DisConnectReson = DisConnectReason.NONE;
    public DisConnectReason M_DisConnectReson
    {
        get { return m_DisConnectReson; }
    }

    public NetQualityMgr(string serverIP)
    {
        this.m_ServerIP = serverIP;

        this.m_Timer = new SimpleTimer(1f, true);
        m_Timer.Init();
        m_Timer.OnTime += this.Check;
        this.m_Timer.Restart(true);
    }

    /// <summary>
    /// ping发起和结果
    /// </summary>
    public void Check()
    {
        if (!m_IsPinging)
        {
            // A new Ping is made each round and the timeout count is cleared, so timeouts count
            // polls of the current ping only.
            m_Ping = new Ping(m_ServerIP);
            m_IsPinging = true;
            m_TimeOutTimes = 0;
        }
        else if (m_Ping.isDone)//正在ping
        {
            m_Delay  = m_Ping.time;

            // The code treats a time of -1 as unreachable. Such a result adds to the streak, and
            // any timed reply clears it.
            if (m_Delay == -1)
            {
                m_UnreachableTimes++;
            }
            else
            {
                m_UnreachableTimes = 0;
            }
            m_IsPinging = false;
            m_TimeOutTimes = 0;
            if (m_UnreachableTimes == 1)
            {
                SendHeartCheck();
            }
        }
        else//ping没有完成
        {
            m_TimeOutTimes++;
            // With one poll a second, the sixth unanswered poll ends the ping with the count at 6,
            // so Handle reports WORST. The next tick starts a fresh ping at count 0.
            if (m_TimeOutTimes > maxTimeoutTimes)//超出5次还没有回应直接判定不可达
            {
                m_IsPinging = false;
            }
            if (m_TimeOutTimes == 1)
            {
                SendHeartCheck();
            }
               
        }

        Handle();
    }

    private void SendHeartCheck()
    {
        NetMgr.Instance().HeartbeatRequest();
    }

    int resetCount = 0;
    public void ResetTimes()
    {
        if (resetCount % 2 == 0)
        {
            // Calls alternate between two resets. Even calls set both counts to -8; if a ping is
            // still running, it then needs 14 more unanswered polls to pass 5. Odd calls zero the
            // counts and drop the running ping.
            m_TimeOutTimes = -8;
            m_UnreachableTimes = -8;
        }
        else
        {
            m_TimeOutTimes = 0;
            m_UnreachableTimes = 0;
            m_IsPinging = false;
        }
        resetCount++;
        Debug.Log(" reset times");

    }

    public void Update()
    {
        m_Timer.Update();
    }

    /// <summary>
    /// 根据超时，不可达计数以及大概延时，来设定网络状态
    /// </summary>
    private void Handle()
    {
        // The timeout count wins: above 5 is WORST, exactly 1 is GOOD, and 2 to 5 is BAD. Only at
        // 0 or below does the last delay decide. A delay of -1 is BAD, or WORST once there are
        // more than 2 in a row. Above 1000 is BAD, above 300 is GOOD, and otherwise BEST, so a 450
        // delay is GOOD.
        if (m_TimeOutTimes > maxTimeoutTimes)
        {
            m_NetQualityState = NetQualityState.WORST;
            m_DisConnectReson = DisConnectReason.BAD_NET;
        }
        else if (m_TimeOutTimes == 1)
        {
            m_NetQualityState = NetQualityState.GOOD;
        }
        else if (m_TimeOutTimes > 1)
        {
            m_NetQualityState = NetQualityState.BAD;
        }
        else
        {
            if (m_Delay == -1)
            {
                if (m_UnreachableTimes > m_MaxUnreachableTimes)
                {
                    m_NetQualityState = NetQualityState.WORST;
                    m_DisConnectReson = DisConnectReason.SERVER_UNREACHABLE;
                }
                else
                {
                    m_NetQualityState = NetQualityState.BAD; 
                }
                
            }
            else if (m_Delay > 1000)
            {
                m_NetQualityState = NetQualityState.BAD;
            }
            else if (m_Delay > 300)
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
