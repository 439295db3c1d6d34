/*
 * Shows the rules dialog for a ranking type; the type passed to ShowIn picks both the title and
 * the content. Type 4 opens the league view, which has overview and rule tabs and seven rows;
 * other types show only the rule text. Init must run before a type-4 ShowIn, because UpdateUI then
 * walks the rows that Init creates. The panel slides in from above and out below through DOTween
 * sequences that are built once and replayed.
 */
using UnityEngine;
using DG.Tweening;

public class RankRuleDlgCtr : DoTweenAnimationPanel
{
    public UILabel title_UILabel;
    public UILabel rule_UILabel;
    public GameObject content_OverView;
    public GameObject content_Rule;
    private int m_Type; // 1former rank  2 friend rank 4 league rank 
    public GameObject content;

    private LeagueItem[] m_Items;

    public SimpleBtn overviewBtn;
    public SimpleBtn ruleBtn;

    public int startY = 54;
    public int spanY = 50;
    public void Init()
    {
        // Seven rows, each given its index 0 to 6 by UpdateUI.
        int len = 7;
        this.m_Items = new LeagueItem[len];
        GameObject item_obj = ResourceMgr.Instance().M_ObjResourceMgr.m_LeagueItem_Prefab;
        for (int i = 0; i < len; i++)
        {
            GameObject item = Object.Instantiate(item_obj) as GameObject;
            m_Items[i] = item.GetComponent<LeagueItem>();
            Util3D.SetParent(content_OverView.transform, item.transform);
            LayoutItem(m_Items[i], i);
            item.SetActiveRecursively(false);
        }
    }


    private void LayoutItem(LeagueItem item, int locId)
    {
        Vector3 itemPos = Vector3.zero;
        // Rows stack downward from startY: with the defaults, row 0 sits at y = 54, row 1 at y = 4
        // and row 6 at y = -246.
        itemPos.y = startY - locId * spanY;
        item.transform.localPosition = itemPos;
    }
    #region
    public override bool IOnBackHide()
    {
        this.HideOut(0.5f);
        return true;
    }
    private void Awake()
    {
        // Both tab buttons react on press down, not on release.
        overviewBtn.Callback_TouchDown = OnOverview;
        ruleBtn.Callback_TouchDown = OnRule;
    }
    public virtual void ShowIn(float duration, int Type)
    {
        this.m_Type = Type;
        // Content is put back at y = 500 on every show, so each show slides down from the same
        // place to its resting spot at 0.
        Vector3 pos1 = new Vector3(0, 500, 0);
        content.transform.localPosition = pos1;
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DG.Tweening.DOTween.Sequence();
            // The duration only counts when the sequence is first built; Restart replays the
            // stored tween.
            m_ShowInSequence.Append(
               content.transform.DOLocalMoveY(0f, duration)
            ).SetAutoKill(false).OnComplete(this.ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart(true);
        }
        Util3D.SetItemVisible(this, true);
        UpdateUI();
        this.m_Showing = true;
    }

    public virtual void HideOut(float duration)
    {
        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DG.Tweening.DOTween.Sequence();
            m_HideOutSequence.Append(
                                     content.transform.DOLocalMoveY(-500f, duration)
                                     ).SetAutoKill(false).OnComplete(this.HideOver);
        }
        else
        {
            m_HideOutSequence.Restart(true);
        }
    }

    public override void HideOver()
    {
        M_Showing = false;
        Util3D.SetItemVisible(this, false);
        this.m_Showing = false;
    }

    public virtual void OnClose()
    {
        OnBack();
        AudioManager.PlaySound_Btn();
    }

    public void OnBack()
    {
        GameMgr.Instance().M_CurSceneCtr.OnBack();
    }
    #endregion
    #region update UI
    public void UpdateUI()
    {
        UpdateUI_Title();
        // Only the league view (type 4) shows the overview content and the tab buttons; every
        // other type shows the rule content.
        bool isoverView = this.m_Type == 4;
        Util3D.SetItemVisible(this.content_OverView, isoverView);
        Util3D.SetItemVisible(this.content_Rule, !isoverView);
        Util3D.SetItemVisible(this.overviewBtn, isoverView);
        Util3D.SetItemVisible(this.ruleBtn, isoverView);
        if (isoverView)
        {
            this.rule_UILabel.text = "There are 7 league tiers to climb.\nYour leauge tier is based on your level at the start of the week.\nYou move up the next tier by earning XP and upgrading your level.\nFinish in the top 3 to win a prize!\nAt the end of the week, come back to check if you won a league prize, or you have been promoted to the next tier!";
            // Opens the league view on its overview tab; the rule text set just above becomes
            // visible only when the rule tab is pressed.
            OnOverview();

            for (int i = 0; i < m_Items.Length; i++)
            {
                m_Items[i].UpdateUI(i);
            }
        }
        else
        {
            this.rule_UILabel.text = "Rank is based on total weekly winnings.\n\nFinish in the top 3 to win a prize!\n\nAt the end of the week, come back to check if you won a prize! \n\nYou need to open the app to claim your prize.";
        }
    }

    private void UpdateUI_Title()
    {
        // Types 1 and 2 both get a rank-rule title; any other type keeps the title from the
        // previous show.
        switch (this.m_Type)
        {
            case 1:
                this.title_UILabel.text = "RANK RULE ";
                break;
            case 2:
                this.title_UILabel.text = "RANK RULE";
                break;
            case 4:
                this.title_UILabel.text = "LEAGUE INFORMATION";
                break;
        }  
    }

    private void OnOverview()
    {
        Util3D.SetItemVisible(content_OverView, true);
        Util3D.SetItemVisible(content_Rule, false);
        LightBtn(1);
    }

    private void OnRule()
    {
        Util3D.SetItemVisible(content_OverView, false);
        Util3D.SetItemVisible(content_Rule, true);
        LightBtn(2);
    }

    /// <summary>
    /// id 1 lights the overview button and id 2 the rule button; any other value unlights both.
    /// </summary>
    private void LightBtn(int id)
    {
        this.overviewBtn.bg_UISprite.spriteName = id == 1 ? SpriteName.LIGTH_BG : SpriteName.UNLIGTH_BG;
        this.ruleBtn.bg_UISprite.spriteName = id == 2 ? SpriteName.LIGTH_BG : SpriteName.UNLIGTH_BG;
    }
    #endregion
}
