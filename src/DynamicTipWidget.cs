/*
 * Queues tip messages and plays them one at a time. AddTip appends to the list. HandleTips is
 * called every frame; it takes the oldest tip only when none is playing, fills the icon and text,
 * and restarts the alpha and position tweens. isShowing stays true until EndAnimation runs, so no
 * further tip starts until that callback fires.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DynamicTipWidget : MonoBehaviour 
{
    public UISprite icon;

    public UILabel dsp;

    public TweenAlpha tweenAlpha;

    public TweenPosition tweenPosition;

    //是否正在运行中
    private bool isShowing = false;

    //要现实的Tip数据
    private List<TipData> tips = new List<TipData>();

    public void AddTip(string name, string dsp, Color color)
    {
        tips.Add(new TipData(name, dsp, color));
    }

    public void AddTip(string name, string dsp)
    {
        // Without an explicit color, the yellow play-tip color is used.
        tips.Add(new TipData(name, dsp, MColor.YELLOW_PLAY_TIP));
    }

    public void HandleTips()
    {
        if (!isShowing && tips.Count > 0)
        {
            TipData tipData = tips[0];
            tips.Remove(tipData);

            UpdateUI(tipData);
            StartAnimation();
        }
    }

    private void UpdateUI(TipData tipData)
    {
        // The icon is optional; a widget without one shows only text.
        if (icon != null)
        {
            icon.spriteName = tipData.name;
        }
        dsp.text = tipData.dsp;
        dsp.color = tipData.color;
    }

    /// <summary>
    /// 开始播放动画
    /// </summary>
    private void StartAnimation()
    {
        Debug.Log(" start animation");

        Util3D.SetItemVisible(this, true ,true);

        isShowing = true;
     
        // The tweens are rewound before they are enabled, so each tip replays from the start.
        tweenAlpha.ResetToBeginning();
        tweenPosition.ResetToBeginning();

        tweenAlpha.enabled = true;
        tweenPosition.enabled = true;
	}

    /// <summary>
    /// 回调  播放结束
    /// </summary>
    public void EndAnimation()
    {
        Debug.Log(" end animation");

        isShowing = false;
        Util3D.SetItemVisible(this, false ,true);
    }
}
