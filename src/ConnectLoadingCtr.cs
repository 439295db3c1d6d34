/*
 * Shows and hides a connection loading overlay with a tip label. Show always hides the offline
 * button, which ShowOffLineBtn can reveal later. Pressing the button starts an offline reconnect,
 * deactivates the overlay and turns UI events back on.
 */
using UnityEngine;

/// <summary>
/// Loading
/// </summary>
public class ConnectLoadingCtr : MonoBehaviour
{
    /// <summary>
    /// tipLabel
    /// </summary>
    public UILabel dsp_UILabel;

    /// <summary>
    /// 离线按钮
    /// </summary>
    public UIButton offLineBtn;

    public void Show(string tip)
    {
        dsp_UILabel.text = tip;
        Util3D.SetItemVisible(this, true);

        Util3D.SetItemVisible(offLineBtn,false);
    }

    public void Hide()
    {
        Util3D.SetItemVisible(this, false);
    }

    /// <summary>
    /// 调用之后  State发生变化 离线切换到在线状态 只需要 调用此方法即可
    /// </summary>
    public void ForceHide()
    {
        // Deactivates the whole object tree directly instead of going through Util3D.
        gameObject.SetActiveRecursively(false);
    }

    #region 点击事件

    /// <summary>
    /// 释放
    /// </summary>
    public void OnOffline()
    {
        AudioManager.PlaySound_Btn();

        GameMgr.Instance().M_MenuSceneCtr.OnOffLine_Reconnect();

        ForceHide();

        // Re-enables UI events, which ShowConnectLoading may have turned off.
        GameMgr.Instance().M_UIEventEnable = true;
    }

    #endregion

    #region 方法

    public void ShowOffLineBtn()
    {
        Util3D.SetItemVisible(offLineBtn, true);
    }
    #endregion
}
