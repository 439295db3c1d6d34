/*
 * Binds one Achievement to a list row and sends its reward claim. UpdateUI switches between the
 * unlocked claim view and the locked progress view, fills the reward icon and count in whichever
 * view is shown, and lights one star per level up to three. OnCollect acts on the achievement
 * bound by the last UpdateUI call.
 */
using System;
using UnityEngine;

public class AchItem : ScrollItem
{
    public UISprite[] stars_UISprite;

    public UILabel name_UILabel;
    public UILabel des_UILabel;

    /// <summary>
    /// 成就完成 显示
    /// </summary>
    public UISprite complete_UISprite;

    /// <summary>
    /// 成就解锁 显示
    /// </summary>
    public UISprite collect_UISprite;
    public UISprite collect_Icon;
    public UILabel collect_Num;

    /// <summary>
    /// 成就未解锁 显示
    /// </summary>
    public UIWidget progress_UIWidget;
    public UISlider progress_UISlider;
    public UISprite progress_Fg_UISprite;
    public UISprite progress_Icon;
    public UILabel progress_Num;
    public UILabel progress_ProgressLabel;

    private Achievement ach;

    public void UpdateUI(Achievement ach)
    {
        this.ach = ach;
        name_UILabel.text = ach.Name;

        // The "[num]" marker in the description is replaced with the target count.
        des_UILabel.text = ach.Des.Replace("[num]", ach.TargetNum + string.Empty);

        //解锁成就
        Util3D.SetItemVisible(collect_UISprite, ach.IsUnLocked);
        //未解锁成就
        Util3D.SetItemVisible(progress_UIWidget, ach.IsLocked);
        //成就完成
        Util3D.SetItemVisible(complete_UISprite, ach.IsCompleted);

        if (ach.IsLocked)
        {
            Util3D.SetItemVisible(progress_Fg_UISprite, ach.GetPercent() > 0);
        }

        //奖励
        if (ach.IsUnLocked)
        {
            collect_Icon.spriteName = GetIconName(ach.RewardType);
            collect_Num.text = "X" + ach.RewardNum;
        }
        else
        {
            progress_Icon.spriteName = GetIconName(ach.RewardType);
            progress_Num.text = "X" + ach.RewardNum;
            progress_UISlider.value = ach.GetPercent();

            progress_ProgressLabel.text = ach.GetPercentStr();
        }

        // Lv 2 lights the first two stars; any Lv of 3 or more lights all three.
        int lv = ach.Lv;

        Util3D.SetItemVisible(stars_UISprite[0], lv > 0);
        Util3D.SetItemVisible(stars_UISprite[1], lv > 1);
        Util3D.SetItemVisible(stars_UISprite[2], lv > 2);
    }

    private string GetIconName(int typeId)
    {
        // Reward type 0 maps to the coin sprite, and every other value maps to the gem sprite.
        return typeId == 0 ? "Coin" : "GEM";
    }

    /// <summary>
    /// 领取
    /// </summary>
    public void OnCollect()
    {
        int state = ach.GetRewardNextState();
        // Shows the request-waiting dialog, then asks NetMgr for the reward; the last argument is
        // 0 here, while daily tasks pass 1.
        UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg((int)OperatingResponse.RESP_REQUEST);
        NetMgr.Instance().GetTaskReward(ach.Id, ach.Num, state, 0);
    }
}
