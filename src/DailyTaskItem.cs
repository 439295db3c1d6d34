/*
 * Shows one daily task row. UpdateUI fills the name, description, progress and reward from a
 * DailyTask and keeps the task for OnCollect. OnCollect shows the request dialog and asks NetMgr
 * for the reward with 1 as the last argument.
 */
using UnityEngine;

public class DailyTaskItem : MonoBehaviour 
{
    public int id;

    public UILabel name_UILabel;
    public UILabel des_UILabel;
    public UISlider progress_UISiler;
    public UISprite progress_Fg_UISprite;
    public UILabel progressNum_UILabel;

    public UISprite collect_UISprite;
    public UISprite completed_UISprite;

    public UISprite collectBg_UIsprite;
    public UILabel bounsNum_UILabel;
    public UISprite bounsIcon_UISprite;
    public UIButton collectBtn;

    private DailyTask task;

    public void UpdateUI(DailyTask task)
    {
        this.task = task;

        name_UILabel.text = task.Name;
        des_UILabel.text = task.Des;
        progress_UISiler.value = task.GetPercent();
        progressNum_UILabel.text = task.GetPercentStr();

        bounsIcon_UISprite.spriteName = task.RewardType == 0 ? "Coin" : "GEM";
        bounsNum_UILabel.text = "X" + task.RewardNum;

        // The progress fill sprite is hidden at 0 percent.
        Util3D.SetItemVisible(progress_Fg_UISprite, task.GetPercent() > 0);

        // A completed task shows the completed mark in place of the collect sprite.
        Util3D.SetItemVisible(completed_UISprite, task.IsCompleted);
        Util3D.SetItemVisible(collect_UISprite, !task.IsCompleted);

        // Only unlocked tasks get a working collect button and a white background; locked tasks
        // get a black background.
        collectBtn.enabled = task.IsUnLocked;

        if (task.IsUnLocked)
        {
            collectBg_UIsprite.color = Color.white;
        }
        else
        {
            collectBg_UIsprite.color = Color.black;
        }
    }

    public void OnCollect()
    {
        int state = task.GetRewardNextState();
        Debug.Log(" state=" + state);
       
        UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg((int)OperatingResponse.RESP_REQUEST);
        NetMgr.Instance().GetTaskReward(task.Id, task.Num, state, 1);
    }
}
