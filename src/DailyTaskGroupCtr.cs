/*
 * Controls the daily task panel. Init creates one DailyTaskItem per slot in DailyTaskMgr.SHOWNUM
 * under itemsTf, and ShowIn slides the panel in and binds each row to the task at the same index.
 * Both slide sequences are built once with auto-kill off and restarted on later calls. showInIng
 * keeps CanNextPanelShow false until ShowOver, and Init must run before ShowIn because
 * UpdateAllItems walks the items array.
 */
using UnityEngine;
using System.Linq;
using DG.Tweening;

public class DailyTaskGroupCtr : DoTweenAnimationPanel
{
    public Transform itemsTf;
    
    private DailyTaskItem[] items;

    private DailyTask[] tasks;

    private bool showInIng = false;

    public void Init()
    {
        int showNum = DailyTaskMgr.SHOWNUM;

       Vector3  pot = Vector3.zero;
       // Rows start at y 145 and step down by 100, so three slots would sit at 145, 45 and -55.
       pot.y = 145;

        GameObject targetCellFeedPrefab = ResourceMgr.Instance().M_ObjResourceMgr.m_DailyTaskItem_Prefab;


         items = new DailyTaskItem[showNum];

         for (int i = 0; i < showNum; i++)
        {
            GameObject item = (GameObject)GameObject.Instantiate(targetCellFeedPrefab);
            DailyTaskItem targetCellFeedForm = item.GetComponent<DailyTaskItem>();
            targetCellFeedForm.id = i;
            items[i] = targetCellFeedForm;
            Util3D.SetParent(itemsTf, item.transform);
            Util3D.SetItemVisible(item, false);
            targetCellFeedForm.transform.localPosition = pot;
            pot.y -= 100;
        }
    }

    public override bool IOnBackHide()
    {
        HideOut(0.5f);
        return true;
    }

    public void ShowIn(float duration)
    {
        startPot.Set(0, 0, 0);
        endPot.Set(0, 500, 0);

        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(MoveIn(duration)).SetAutoKill(false).OnComplete(ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart(true);
        }
        // The panel is placed at y 500 before the move-in tween plays.
        Vector3 firstPot = new Vector3(0, 500, 0);
        gameObject.transform.localPosition = firstPot;

        Util3D.SetItemVisible(this, true);

        UpdateAllItems();

        showInIng = true;

        m_IsVisible = true;

        SoundManager.Instance().PlaySound2D(13);
    }

    public void HideOut(float duration)
    {
        endPot.y = 500;

        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();
            m_HideOutSequence.Append(MoveOut(duration)).SetAutoKill(false).OnComplete(HideOver);
        }
        else
        {
            m_HideOutSequence.Restart(true);
        }

        Vector3 firstPot = new Vector3(0, 0, 0);
        gameObject.transform.localPosition = firstPot;
    }

    public override void ShowOver()
    {
        base.ShowOver();
        showInIng = false;
    }

    public override void HideOver()
    {
        Util3D.SetItemVisible(this,false);

        // After hiding, the bottom group's tip indicator is refreshed.
        UIMgr2D.Instance().menuPanelCtr.bottomGroupCtr.UpdateUI_Tip();

        m_IsVisible = false;
    }

    public override bool CanNextPanelShow()
    {
        return !showInIng;
    }

    public void OnClose()
    {
        GameMgr.Instance().M_MenuSceneCtr.OnBack();
        AudioManager.PlaySound_Btn();
    }

    public void UpdateAllItems()
    {
        // Tasks are re-read on every call and matched by index, so tasks must hold at least as
        // many entries as there are rows.
        tasks = DailyTaskMgr.Instance().tasks;
        for (int i = 0; i < items.Length; i++ )
        {
            items[i].UpdateUI(tasks[i]);
        }
    }
}
