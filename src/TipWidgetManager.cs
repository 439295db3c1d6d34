/*
 * Shows queued tips one at a time in a sliding bar. AddTip appends to a list, and whenever no tip
 * is showing, Update takes the oldest tip, sets its icon and text, sizes the background to the
 * text and plays a tween on value1. Update maps value1 to the bar's y position until EndAnimation
 * clears isShowing.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class TipWidgetManager : MonoBehaviour {


    public TweenValue tweenValue;
    private List<TipData> tips = new List<TipData>();

    public UISprite icon;
    public UILabel dsp;
    public UISprite bg;


    private int eWidth;//最大的宽

    private void Layout(string s)
    {
        dsp.text = s;

        dsp.UpdateNGUIText();
        NGUIText.fontScale = 1f;
        NGUIText.rectWidth = 780;
        eWidth = (int)(NGUIText.CalculatePrintedSize(s).x * 0.5f) + 20;

        bg.width = 2 * eWidth;
        dsp.width = 2 * eWidth;
    }

    protected Sequence m_ShowInSequence;
    private float startY = -256;
    private float endY = -227;
    private bool isShowing = false;
    void Update()
    {
        if (isShowing)
        {
            UpdateUI_Position();
        }
        else
        {
            HandleTips();
        }
    }

    public void AddTip(string name,string dsp)
    {
        this.tips.Add(new TipData(name, dsp, Color.white));
    }
    public void AddTip(string name, string dsp, Color color)
    {
        this.tips.Add(new TipData(name, dsp,color));
    }

    private void HandleTips()
    {
        if (tips.Count > 0)
        {
            TipData data = tips[0];
            tips.Remove(data);
            UpdateUI(data);
            StartAnimation();
        }    
    }

    private void UpdateUI(TipData tipData)
    {
        if (icon != null)
        {
            icon.spriteName = tipData.name;
        }
        Layout(tipData.dsp);
    }

    public float value1;

    private void StartAnimation()
    {
        isShowing = true;
        value1 = 0;
        // value1 rises from 0 to 1 in one second, holds through the two-second delay and falls
        // back to 0 in one second, so each tip takes about four seconds. The sequence is built
        // once and restarted for later tips.
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(
                    DOTween.To(() => value1, x => value1 = x, 1f, 1f).SetEase(Ease.OutCubic)
                )
            .Append
                (
                    DOTween.To(() => value1, x => value1 = x, 0f, 1f).SetDelay(2f).SetEase(Ease.InCubic)
                )
            .SetAutoKill(false).OnComplete(EndAnimation);
        }
        else
        {
            m_ShowInSequence.Restart();
        }
    }

    public void EndAnimation()
    {
        isShowing = false;
    }

    private void UpdateUI_Position()
    {
        Vector3 pot = bg.transform.localPosition;
        // A value1 of 0 puts the bar at y -256 and a value1 of 1 puts it at -227, a 29-unit rise.
        pot.y=startY+(endY-startY)*value1;
        bg.transform.localPosition = pot;
    }

    /// <summary>
    /// Drops pending tips, pauses the tween and puts the bar back at startY at once; the next tip
    /// restarts the stored sequence.
    /// </summary>
    public void Clear()
    {
        tips.Clear();
        isShowing = false;
        value1 = 0;
        if (m_ShowInSequence != null)
        {
            m_ShowInSequence.Pause();
        }
        UpdateUI_Position();   
    }
}

public class TipData
{
    public string name;
    public string dsp;
    public Color color;

    public TipData(string name, string dsp,Color color){
        this.name = name;
        this.dsp = dsp;
        this.color = color;
    }
}
