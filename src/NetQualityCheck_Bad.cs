/*
 * Measures round-trip time to a server with System.Net.NetworkInformation.Ping and writes the
 * results to the debug log. The constructor encodes the payload once and starts a repeating
 * one-second SimpleTimer whose tick calls Send. The timer advances only when the owner calls
 * Update. The pinging flag keeps at most one request in flight: Send skips while it is set, and
 * the completion callback clears it.
 */
using UnityEngine;
using System.Text;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System;


public class NetQualityCheck_Bad
{
    System.Net.NetworkInformation.Ping pingSender;              //使用Ping类用于检测网络延迟
    System.Net.NetworkInformation.PingOptions options;
    string serverIP;
    string sendData;
    byte[] buffer;
    int timeout;
    bool pinging;

    SimpleTimer timer;//每秒发送一个ping请求
    
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="serverIP"></param>
    /// <param name="sendData"></param>
    /// <param name="timeout"></param>
    public NetQualityCheck_Bad(string serverIP, string sendData, int timeout)
    {
        this.serverIP = serverIP;
        this.sendData = sendData;
        // Encoding.ASCII turns any non-ASCII character into '?', so the bytes sent can differ from
        // sendData.
        this.buffer = Encoding.ASCII.GetBytes(this.sendData);
        this.timeout = timeout;

        pingSender = new System.Net.NetworkInformation.Ping();

        options = new PingOptions();

        pingSender.PingCompleted += new PingCompletedEventHandler(PingCompletedCallback);

        //开启一个定时器发送请求
        this.timer = new SimpleTimer(1f, true);
        timer.Init();
        timer.OnTime += Send;
        timer.Restart(true);

    }

    public void Send()
    {
        // SendAsync returns at once; the result arrives in PingCompletedCallback.
        if (pinging)
        {
            return;
        }
        pinging = true;
        // Ping allows one asynchronous send at a time, which the flag enforces. The timeout is in
        // milliseconds, and no user token is passed.
        pingSender.SendAsync(serverIP, timeout, buffer, options, null);
    }

    public void Update()
    {
        this.timer.Update();
    }

    /// <summary>
    /// Ping发送请求完成后，回调处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PingCompletedCallback(object sender, PingCompletedEventArgs e)
    {
        // The flag is cleared first, so the next tick can send again even after a cancelled or
        // failed ping.
        pinging = false;
        DebuggerUtil.Log("Ping completed.");
        
        if (e.Cancelled)
        {
            DebuggerUtil.Log("Ping canceled.");
            
        }

        if (e.Error != null)
        {
            DebuggerUtil.Log("Ping failed:");
            DebuggerUtil.Log(e.Error.ToString());
            
        }

        PingReply reply = e.Reply;

        // DisplayReply returns after its first log line when the reply is null.
        DisplayReply(reply);
    }

    /// <summary>
    /// 显示ping结果
    /// </summary>
    /// <param name="reply"></param>
    public void DisplayReply(PingReply reply)
    {
        DebuggerUtil.Log("Ping repaly .......:");

        if (reply == null)
        {
            return;
        }

        DebuggerUtil.Log("ping status: " + reply.Status);

        // Address, options and buffer are read only on Success.
        if (reply.Status == IPStatus.Success)
        {
            DebuggerUtil.Log("Address: " + reply.Address.ToString());
            DebuggerUtil.Log("RoundTrip time: " + reply.RoundtripTime);
            DebuggerUtil.Log("Time to live: " + reply.Options.Ttl);
            DebuggerUtil.Log("Don't fragment: " + reply.Options.DontFragment);
            DebuggerUtil.Log("Buffer size: " + reply.Buffer.Length);
        }
    }
}
