/*
 * Keeps a signal strength icon in step with heartbeat-based network quality. Start builds a
 * SimpleTimer with 1, hooks Update_OnTime to its OnTime event and restarts it, and Update advances
 * the timer every frame.
 */
using UnityEngine;

/// <summary>
/// 网络状态
/// </summary>
public class NetStateCtr : MonoBehaviour 
{
    //信号
    public UISprite signal_UISprite;

    private SimpleTimer timer;

    private string[] signalNames = { "Signal_0", "Signal_1", "Signal_2", "Signal_3" };

	// Use this for initialization
	void Start () 
    {
        timer = new SimpleTimer(1);
        timer.Init();
        timer.OnTime += Update_OnTime;
        timer.Restart(true);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (timer != null)
        {
            timer.Update();
        }
	}

    public void Update_OnTime()
    {
        NetQualityMgrByHeartbeat netQualityMgr = NetMgr.Instance().M_NetQualityMgr;
        // Quality state ids 1 to 4 map to Signal_0 through Signal_3; for example, state 3 shows
        // Signal_2.
        int id = netQualityMgr.GetQualityStateId()-1;

        signal_UISprite.spriteName = signalNames[id];
    }
    public void Show()
    {
        Util3D.SetItemVisible(this, true);
    }

    public void Hide()
    {
        Util3D.SetItemVisible(this, false);
    }
}
