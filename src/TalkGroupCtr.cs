/*
 * Queues text messages and shows them one at a time in a popup panel. Talk only enqueues, and each
 * frame Update takes the oldest message once the previous one has finished. The isShowing flag
 * links ShowOneMessage, which sets it, to the sequence's completion callback, which clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class TalkGroupCtr : MonoBehaviour {

    public DoTweenAnimationPanel contentPanel;
    public UILabel content_UILable;
    private bool isShowing;
    private List<string> msgs = new List<string>();
    public void Talk(string msg)
    {
        msgs.Add(msg);
    }
    void  Update()
    {
        if (IsShowing())
        {
            return;
        }
        if (msgs.Count < 1)
        {
            return;
        }
        string msg = msgs[0];
        // Removes the first equal string, which is the one just read at index 0.
        msgs.Remove(msg);
        ShowOneMessage(msg);
    }
    private bool IsShowing()
    {
        return isShowing;
    }
    public void ShowOneMessage(string msg)
    {
        isShowing = true;
        Util3D.SetItemVisible(contentPanel, true);
        content_UILable.text = msg;
        Sequence seq_in = contentPanel.M_ShowInSequence;
        if (seq_in == null)
        {
            contentPanel.M_ShowInSequence = DOTween.Sequence();
            // Fades and slides in together, then fades out after a two-second delay; the sequence
            // is reused with Restart for later messages.
            contentPanel.M_ShowInSequence
                .Append(contentPanel.FadeIn(1.0f))
                .Join(contentPanel.MoveIn(1.0f))
                .Append(contentPanel.FadeOut(1.0f, false).SetDelay(2.0f))
                .SetAutoKill(false)
                .OnComplete(ShowOneMessageCompeleted);
        }
        else
        {
            seq_in.Restart();
        }
    }
    public void ShowOneMessageCompeleted()
    {
        Util3D.SetItemVisible(contentPanel, false);
        isShowing = false;
    }
    public void Clear()
    {
        msgs.Clear();
    }
    public void HideContent()
    {
        Util3D.SetItemVisible(contentPanel, false);
    }
}
