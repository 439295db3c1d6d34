/*
 * Shows the player's result from last week's ranking for one rank type and lets them claim a
 * prize. ShowIn stores the type and calls UpdateUI. UpdateUI reads the week statistics, decides
 * whether a prize can be claimed and fills the labels. Pressing done closes the dialog through the
 * scene controller and queues OnDoneOver as a one-shot callback, so the reward request is sent
 * only after the hide sequence ends.
 */
using UnityEngine;
using DG.Tweening;

public class RankResultDlgCtr : DoTweenAnimationPanel
{
    private int m_TypeId;
    public GameObject content;
    public GameObject prizeObj;
    public UILabel noprize_UILabel;
    public UISprite prizeIcon_UISprite;
    public UILabel prizeNum_UILabel;
    public UILabel win_UILabel;
    public UILabel rank_UILabel;
    public UILabel btn_UILabel;
    public UILabel no_Prize_Dsp_UILabel;

    /// <summary>
    /// UpdateUI sets this and OnDoneOver reads it, so it reflects the state from the last ShowIn.
    /// </summary>
    private bool canGetPrize;
    private int rank;
    #region
    public override bool IOnBackHide()
    {
        this.HideOut(0.5f);
        return true;
    }
  

    private void Awake()
    {

    }

    public void ShowIn(float duration, int typeId)
    {
        content.transform.localScale = Vector3.one * 0.5f;
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DG.Tweening.DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(duration)).Join(
                content.transform.DOScale(1.1f, 0.2f)).Append(
                content.transform.DOScale(1.0f, 0.2f)).SetAutoKill(false).OnComplete(this.ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart(true);
        }
        Util3D.SetItemVisible(this, true);
        this.m_TypeId = typeId;
        UpdateUI();
        this.m_IsVisible = true;
    }

    public void HideOut(float duration)
    {
        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DG.Tweening.DOTween.Sequence();
            m_HideOutSequence.Append(content.transform.DOScale(1.1f, 0.2f)).Append(
                content.transform.DOScale(0.4f, 0.5f)
            ).Join(
                    FadeOut(duration)).SetAutoKill(false).OnComplete(this.HideOver);
        }
        else
        {
            m_HideOutSequence.Restart(true);
        }
    }

    public override void HideOver()
    {
        Util3D.SetItemVisible(this, false);
        this.m_IsVisible = false;
        if (this.callBack_HideOver != null)
        {
            this.callBack_HideOver();
            this.callBack_HideOver = null;
        }
    }

    public void OnClose()
    {
        OnBack();
        AudioManager.PlaySound_Btn();
    }
    public void OnDone()
    {        
        OnBack();
        // HideOver invokes this callback once at the end of the hide sequence and then clears it.
        this.callBack_HideOver = this.OnDoneOver;
        AudioManager.PlaySound_Btn();
    }

    public void OnBack()
    {
        GameMgr.Instance().M_CurSceneCtr.OnBack();
    }

    private void OnDoneOver()
    {
        if (canGetPrize)
        {
            DealMgr.Instance().GetWeekRankReward(this.m_TypeId);
            // The requested type and rank are kept in poolData alongside the reward request.
            GameData.Instance().poolData.rankRewardRequestType = this.m_TypeId;
            GameData.Instance().poolData.rankRewardRequestRank = this.rank;
        } 
    }
    #endregion

    #region update UI
    public void UpdateUI()
    {
        WeekScoreStatis statis = GameData.Instance().netData.rankData.GetWeekSocreStatis(this.m_TypeId, true);

        int league_lv = GameData.Instance().playerData.league_lv;
        int prized_state = GameData.Instance().playerData.other_data.prized_state;
        rank = statis.selfRank;
        // selfRank is zero-based, so ranks 0, 1 and 2 (shown as #1 to #3) qualify for a prize.
        bool misRank = rank < 3;
        if (!misRank)
        {
            btn_UILabel.text = "OK";
            canGetPrize = false;
            noprize_UILabel.text = "You don't meet the reward condition of last week.";
        }
        else
        {
            // prized_state is a bit set of the types already claimed. With m_TypeId 2 and
            // prized_state 3, bit 2 is set, so the prize counts as taken.
            bool isTake = (m_TypeId & prized_state) > 0;

            if (!isTake)
            {
                btn_UILabel.text = "GET PRIZE";
                canGetPrize = true;
            }
            else
            {
                btn_UILabel.text = "OK";
                canGetPrize = false;
            }


            // Rewards for a league and type sit in consecutive rows: the row for this rank is the
            // base id plus the zero-based rank, so rank 1 reads base + 1.
            int Rewardid = WeekRankRewardData.GetId(league_lv, this.m_TypeId);

            WeekRankRewardData weekRwgd = WeekRankRewardData.GetDataById(Rewardid + rank);
            int type = weekRwgd.m_RewardType;
            int num = weekRwgd.m_Reward;
            SpriteName.UpdateUISpriteName_B(type, 0, prizeIcon_UISprite);
            prizeNum_UILabel.text = "X " + num;
        }

        // Exactly one of the two is visible: the no-prize label or the prize block.
        Util3D.SetItemVisible(noprize_UILabel, !misRank);
        Util3D.SetItemVisible(prizeObj, misRank);

        win_UILabel.text = statis.selfItem.weeklyWinnings + "";
        rank_UILabel.text = "# " + (statis.selfRank + 1);

        no_Prize_Dsp_UILabel.text = "You don't receive any prize form last week";

    }
    #endregion
}
