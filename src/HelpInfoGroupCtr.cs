/*
 * Shows the help overlay and a sequence of five one-time tips. ShowIn and HideOut open and close
 * the full help view, where a press on its collider closes it. ShowTip shows the tip saved in
 * settingData.helpItemTipId, Update hides it after about 5.8 seconds, and each hide advances the
 * saved id so the next tip comes up later; once the id reaches 5 no more tips show. Controls call
 * HandleCurTip with their own tip id to dismiss a tip as soon as it is used.
 */
using DG.Tweening.Core;
using UnityEngine;

public class HelpInfoGroupCtr : DoTweenAnimationPanel
{
    /// <summary>
    /// BTN
    /// </summary>
    public GameObject helpBtn;

    /// <summary>
    /// TIP ITEM
    /// 0 -- INHAND
    /// 1 -- COUNTDOWN
    /// 2 -- FINEADJUST
    /// 3 -- OPPOSTATE
    /// 4 -- CHAT
    /// </summary>
    public HelpItemCtr[] items;

    /// <summary>
    /// COLL
    /// </summary>
    public BoxCollider boxCollider;


    /// <summary>
    /// val
    /// </summary>
    int curTipId = -1;
    int startShowMinId = 0;

    float showTime = 0f;
    bool isTipShowing = false;

    public override bool IOnBackHide()
    {
        HideOut(0.5F);
        return true;
    }

    public void ShowIn(float duration)
    {
        Debug.LogError(" help info show in ");
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Hide();
        }
        curTipId = -1;
        
        m_IsVisible = true;
        Util3D.SetItemVisible(helpBtn, false);
        
        gameObject.SetActiveRecursively(true);
        // The collider is on only in the full view, so presses reach OnPress there; while a single
        // tip shows, it is off.
        boxCollider.enabled = true;

    }

    public void HideOut(float duration)
    {
        gameObject.SetActiveRecursively(false);
        Util3D.SetItemVisible(helpBtn, true);

        m_IsVisible = false;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Hide();
        }

        curTipId = -1;
        isTipShowing = false;
    }

    public override void HideOver()
    {

    }

    public void OnPress(bool state)
    {
        if (!state) return;

        HideOut(0.5f);
    }



    public void ShowTip()
    {
        // The first call after each reset is skipped, so a tip shows from the second call on.
        if (startShowMinId < 1)
        {
            startShowMinId++;
            return;
        }

        Debug.LogError(" ****************show tip ****************");
        SettingData data = GameData.Instance().settingData;
        if (IsHelpTipOver(data))
        {
            return;
        }
        curTipId = data.helpItemTipId;
        // Only ids 0 to 4 have an item to show.
        if (curTipId >= 0 && curTipId <= 4)
            items[curTipId].Show();
        Util3D.SetItemVisible(this, true,false);
        boxCollider.enabled = false;

        showTime = 0f;
        isTipShowing = true;


        Debug.LogError(" ****************show tip11 ****************");


    }

    public void HideTip()
    {
        if (curTipId == -1)
        {
            return;
        }

        if (curTipId >= 0 && curTipId <= 4)
            items[curTipId].Hide();
        Util3D.SetItemVisible(this, false);
        

        curTipId = -1;
        boxCollider.enabled = true;

        isTipShowing = false;

        OnNext();
    }

    public void HideTip_Auto()
    {
        if (curTipId == -1)
        {
            return;
        }

        if (curTipId >= 0 && curTipId <= 4)
            items[curTipId].Hide();
        Util3D.SetItemVisible(this, false);
        
        boxCollider.enabled = true;

        isTipShowing = false;
        curTipId = -1;

        OnNext();
    }

    public void OnNext()
    {
        SettingData data = GameData.Instance().settingData;
        if (IsHelpTipOver(data))
        {
            return;
        }
        // Advances at most to 5, the value that marks all tips as seen.
        data.helpItemTipId += 1; ;
    }

    bool IsHelpTipOver(SettingData data)
    {
        return data.helpItemTipId >= 5;
    }


    /// <summary>
    /// Dismisses only when the given tip is the one on screen; HideTip then advances to the next
    /// tip.
    /// </summary>
    public void HandleCurTip(int tipId)
    {

        if (curTipId == tipId)
        {
            HideTip();
            curTipId = -1;
        }
    }

    public void _Reset()
    {
        gameObject.SetActiveRecursively(false);
        m_IsVisible = false;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Hide();
        }

        curTipId = -1;
        startShowMinId = 0;
    }




    void Update()
    {
        if (isTipShowing && curTipId != -1)
        {
            // showTime resets to zero in ShowTip, so each tip stays about 5.8 seconds.
            if (showTime > 5.8f)
            {
                HideTip_Auto();
            }
            showTime += Time.deltaTime;
        }
    }

    public static bool ShowInRoundStart()
    {
        SettingData data = GameData.Instance().settingData;
        // Returns false when the saved tip is the opponent-state or chat tip, so those are not
        // shown at round start.
        return !(data.helpItemTipId == Var.HELP_OPPOSTATE || data.helpItemTipId == Var.HELP_CHAT); // 一手内功能
    }
}
