using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using com.zenradex.proto;
using MMNet;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's network client against a listener the test makes on 127.0.0.1, the game's port.
/// </summary>
public class NetTests
{
    /// <summary>
    /// Starts the client as GameMgr.Init does (once per process) and points it at this machine;
    /// frames are run by the engine with NetMgr.Update called from a component's Update, as
    /// GameMgr does, so an exception from a handler (the UI the scenes hold is not built) is
    /// logged and the loop goes on.
    /// </summary>
    internal static class Fixture
    {
        class NetDriver : MonoBehaviour
        {
            void Update()
            {
                NetMgr.Instance().Update();
            }
        }

        public static NetMgr Net()
        {
            if (NetMgr.Instance().M_NetQualityMgr == null)
            {
                GameData.Load();
                GameState.Init();
                NetMgr.Instance().Init();
                AchievementMgr.Instance().Init();
                DailyTaskMgr.Instance().Init();
            }
            Engine.Reset();
            NetMgrTest.Instance().Colse();
            NetMgr.Instance().Close();
            GameData.Instance().netData.connectState = ConnectState.NONE;
            GameData.Instance().netData.loginState = LoginState.NONE;
            NetMgr.Instance().SEVER = "127.0.0.1";
            new GameObject("net").AddComponent<NetDriver>();
            return NetMgr.Instance();
        }

        public static bool StepUntil(Func<bool> done)
        {
            for (int i = 0; i < 1000 && !done(); i++)
            {
                Engine.Step();
                Thread.Sleep(2);
            }
            return done();
        }
    }

    static NetworkStream ConnectTo(NetMgr net, TcpListener listener, out TcpClient peer)
    {
        Task<TcpClient> accept = listener.AcceptTcpClientAsync();
        net.Connect();
        Assert.True(Fixture.StepUntil(() => accept.IsCompleted));
        peer = accept.Result;
        peer.ReceiveTimeout = 5000;
        return peer.GetStream();
    }

    [Fact]
    public void LoginReplyFillsPlayerOnlyInUpdate()
    {
        NetMgr net = Fixture.Net();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 5678);
        listener.Start();
        try
        {
            TcpClient peer;
            NetworkStream stream = ConnectTo(net, listener, out peer);

            // ConnectSuccess, run inside Update, sends the login frame.
            int api;
            long tid;
            byte[] content;
            Assert.True(Fixture.StepUntil(() => peer.Available > 0));
            Assert.True(NetFrame.Read(stream, out api, out tid, out content));
            Assert.Equal(ApiCode.API_LOGIN_REQUEST, api);
            Assert.False(string.IsNullOrEmpty(CCLoginRequest.ParseFrom(content).UserId));

            long coin = GameData.Instance().playerData.coin + 4321;
            CCPlayer player = CCPlayer.CreateBuilder().SetId("net-test").SetName("Tester").SetCoin(coin).SetGem(7)
                .SetAssetData(CCAssetData.CreateBuilder().SetCueId(0).SetTableId(0).SetIconId(0)).Build();
            CCLoginResponse rsp = CCLoginResponse.CreateBuilder()
                .SetStatus(CCStatus.CreateBuilder().SetStatus(Var.STATUS_OK))
                .SetCurrTimestamp(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds())
                .SetPlayer(player).Build();
            NetFrame.Write(stream, ApiCode.API_LOGIN_RESPONSE, tid, rsp.ToByteArray());

            // The reply is read in the background but waits for the next frame.
            Thread.Sleep(300);
            Assert.NotEqual(coin, GameData.Instance().playerData.coin);
            Assert.False(net.IsLoginSuccessed());

            Assert.True(Fixture.StepUntil(() => net.IsLoginSuccessed()));
            Assert.Equal("net-test", GameData.Instance().playerData.id);
            Assert.Equal("Tester", GameData.Instance().playerData.name);
            Assert.Equal(coin, GameData.Instance().playerData.coin);
            peer.Close();
        }
        finally
        {
            listener.Stop();
            net.Close();
        }
    }

    [Fact]
    public void ClosedListenerTurnsConnectionOff()
    {
        NetMgr net = Fixture.Net();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 5678);
        listener.Start();
        TcpClient peer;
        ConnectTo(net, listener, out peer);
        Assert.True(Fixture.StepUntil(() => net.IsConnected()));

        peer.Close();
        listener.Stop();
        Assert.True(Fixture.StepUntil(() => !net.IsConnected()));
        Assert.Equal(LoginState.NONE, GameData.Instance().netData.loginState);
        net.Close();
    }
}
