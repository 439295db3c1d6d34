/*
 * Shows a countdown number above the player or the opponent that ticks once per second. Each tick
 * sets the number large and faded, tweens it down over time1, then waits the rest of the second
 * before the next tick, counting down until zero hides the tip. Show is ignored while a countdown
 * is running.
 */
using UnityEngine;
using DG.Tweening;

public class LeftTimeTipCtr : MonoBehaviour {
    // ui
    public UILabel time_UILabel;

    bool showing = false;
    int leftNum = 10;
    // animation
    Sequence sequence;

    Vector3 selfPos = new Vector3(-66f, 182f, 0);
    Vector3 oppoPos = new Vector3(66f, 182f, 0);

    public float scale1 = 4f;
    public float time1 = 0.5f;
    public float scale2 = 0.5f;
    public float apha1 = 0.8f;
    public float apha2 = 0.8f;

    public float v = 0.6f;

    public void Show(int leftNum, bool isSelf)
    {
        if (showing)
        { 
            return;
        }
        Util3D.SetItemVisible(this, true);

        showing = true;
        this.leftNum = leftNum;
        
        StartAnimation();

        // Position is set before Adjust, since AdjustPos scales the current x and would compound
        // on an already scaled value.
        transform.localPosition = isSelf ? selfPos : oppoPos;
        Adjust();
    }

    public void Hide()
    {
        Util3D.SetItemVisible(this, false);
        if (sequence != null)
        {
            sequence.Pause();
        }
        showing = false;
    }

    void StartAnimation()
    {
        if (!showing)
        {
            return;
        }

        // With leftNum 3, ticks show 3, 2 and 1, and the fourth call hides the tip.
        if (leftNum > 0)
        { // num>0
            time_UILabel.transform.localScale = Vector3.one * scale1;
            time_UILabel.alpha = apha1;
            time_UILabel.text = "" + leftNum+"";
            if (sequence == null)
            {
                sequence = DOTween.Sequence();
                Tween tween0 = time_UILabel.transform.DOScale(scale2, time1);
                Tween tween1 = DOTween.To(() => time_UILabel.alpha, x => time_UILabel.alpha = x, apha2,
                    time1);
                sequence.Append(tween0).
                    Join(tween1).SetAutoKill(false).OnComplete(OnAnimationOver);
            }
            sequence.Restart(true);
            leftNum--;

            // 音效：类型，音量
            SoundManager.Instance().PlaySound2D(21,v);
        }
        else
        {
            Hide();
        }
    }

    void OnAnimationOver()
    {
        if (showing)
        { // if is over I will recall myself
            // Delays by 1 - time1, so with time1 0.5 each tick lasts one second in total; a Hide
            // in between stops the chain.
            DOVirtual.DelayedCall(1f - time1, StartAnimation);
        }
    }



    public void Init()
    {
        _Reset();
    }

    public void _Reset()
    {
                Util3D.SetItemVisible(this, false);
        if (sequence != null)
        {
            sequence.Pause();
        }
        showing = false;
    }

    public void Adjust()
    {
        if (!DeviceUtil.IsStandardScreen())
        {
            Vector3 scale = transform.localScale;
            // On non-standard screens the x scale and x position follow DeviceUtil.adjustScaleX.
            scale.x = DeviceUtil.adjustScaleX*1f;
            transform.localScale = scale;

            AdjustPos();
        }
    }

    void AdjustPos()
    {
        Vector3 pos = transform.localPosition;
        pos.x *= DeviceUtil.adjustScaleX;
        transform.localPosition = pos;

    }
}
