/*
 * Controls the bottom button bar: it disables the online-only buttons while playing offline, swaps
 * the back button with the daily bonus and slot buttons, and shows a tip sprite on each button
 * that has something to collect.
 */
using UnityEngine;

public class BottomGroupCtr : DoTweenAnimationPanel
{

    public GameObject videoBtn;
    public GameObject backBtn;
    public GameObject dailyBounsBtn;
    public GameObject slotBtn;

    public UISprite dailyTip_UISprite;
    public UISprite slotTip_UISprite;
    public UISprite dailyTaskTip_UISprite;
    public UISprite achTip_UISprite;

    public UIButton dailyBouns_Btn;
    public UIButton slot_Btn;
    public UIButton dailyTask_Btn;
    public UIButton rank_Btn;
    public UIButton ach_Btn;
    public UIButton shop_Btn;

    public void UpateUI_BtnState()
    {
        // playOnOffline disables all six buttons at once; IsEnable uses the same test for the
        // tips.
        bool enable = !GameData.Instance().netData.playOnOffline;
        dailyBouns_Btn.isEnabled = enable;
        slot_Btn.isEnabled = enable;
        dailyTask_Btn.isEnabled = enable;
        rank_Btn.isEnabled = enable;
        ach_Btn.isEnabled = enable;
        shop_Btn.isEnabled = enable;
    }

    public void SetBackBtnVisible(bool visible)
    {
        Util3D.SetItemVisible(backBtn, visible);
        Util3D.SetItemVisible(dailyBounsBtn, !visible);
        Util3D.SetItemVisible(slotBtn, !visible);

        // Tips are refreshed after the swap because the daily bonus and slot tips check whether
        // those buttons are active.
        UpdateUI_Tip();
    }

    public void OnRank()
    {
        UIMgr2D.Instance().menuPanelCtr.OnRankShow();
    }

  

    public void UpdateUI_Tip()
    {
        PlayerData data = GameData.Instance().playerData;
        // The daily bonus and slot tips show only when there is something to collect, their button
        // is active and the game is online; the task and achievement tips skip the button check.
        bool dailyBounsBtnVisible = data.other_data.HasDailyBounsNotGet() && dailyBounsBtn.active;
        Util3D.SetItemVisible(dailyTip_UISprite, dailyBounsBtnVisible && IsEnable);

        bool freeSlotVisible = data.other_data.freeSlot && slotBtn.active;
        Util3D.SetItemVisible(slotTip_UISprite, freeSlotVisible && IsEnable);


        bool reward1 = DailyTaskMgr.Instance().HaveRewardTaskItem();
        Util3D.SetItemVisible(dailyTaskTip_UISprite, reward1 && IsEnable);

        bool reward2 = AchievementMgr.Instance().HaveRewardAchItem();
        Util3D.SetItemVisible(achTip_UISprite, reward2 && IsEnable);
    }

    public void UpdateUI_Out()
    {
        UpateUI_BtnState();
    }

    public bool IsEnable
    {
        get { return !GameData.Instance().netData.playOnOffline; }
    }
}
