/*
 * Runs the result panel shown after a one-on-one or tour match: it fades in, plays a chain of
 * animations and then handles the rematch and back buttons. ShowIn resets the widgets through
 * Enter and fades in. When the fade ends, ShowOver starts a callback chain: win icon, result
 * content, flying coins if the contest is over, the exp label, the coin-back label unless the
 * match was a tie, and finally AllAnimationOver, which reveals the buttons. Two paused
 * SimpleTimers, ticked from Update, schedule the return to the tour match group (4 s) and the AI's
 * rematch answer (3 s). Rematch requests and answers share rematchState in the global net data
 * with OnBack.
 */
using UnityEngine;
using DG.Tweening;

public class VSResultGroup1v1Ctr : DoTweenAnimationPanel
{ 

    public MenuPanelCtr menuPanelCtr;

    public TalkGroupCtr oppoTalkGroupCtr;
    public TalkGroupCtr selfTalkGroupCtr;


    public UILabel self_Name_UILabel;
    public UILabel self_Lv_UILabel;
    public UISprite self_Icon_UISprite;

    public UILabel oppo_Name_UILabel;
    public UILabel oppo_Lv_UILabel;
    public UISprite oppo_Icon_UISprite;

    public UISprite win_Icon_UISprite;
    public UILabel winCoin_UILabel;

    public UIButton rematch_Btn;
    public UIButton accept_Btn;
    public UIButton reject_Btn;
    public UIButton back_Btn;
    public UIButton facebook_Btn;
    public UIButton twitter_Btn;

    public UISprite mark_UISprite;
    public UISprite mark_Name_UISprite;
    public UIWidget winCoin_UIWidget;
    public UILabel turn_UILabel;
    public UILabel exp_UILabel; 
    public UILabel coinBack_UILabel;


    public int effectCoinNum = 30;
    public float effectCoinSpanOverVy = -5f;
    /// <summary>
    /// The win icon's final resting points. They sit above the self or the opponent side, and
    /// ShowWinIconAnimation picks one by PData.isWin.
    /// </summary>
    public Vector3 win_Icon_Pot_Self = new Vector3(-218, 141,0);
    public Vector3 win_Icon_Pot_Oppo = new Vector3( 212, 141,0);

    /// <summary>
    /// The exp label slides 30 units up from this start point to the end point while it fades in.
    /// </summary>
    private Vector3 exp_StartPos = new Vector3(3,-147,0);
    private Vector3 exp_EndPos = new Vector3(3,-117,0);

    private Vector3 coinBack_StartPos = new Vector3(39,-177,0);
    private Vector3 coinBack_EndPos = new Vector3(39,-147,0);

    public Vector3 win_Icon_Start_Pos = new Vector3(0,80,0);
    /// <summary>
    /// The scale steps of the win icon's intro: it drops from 4x to 0.8x, overshoots to 1.2x and
    /// settles at 1x. t0 to t2 time those steps, t3 times the move to the winner's side and t4 is
    /// the pause before that move.
    /// </summary>
    public float win_Icon_s0 = 4,
    win_Icon_s1 = 0.8f,
    win_Icon_s2 = 1.2f;
    public float win_Icon_t0 = 0.2f,
    win_Icon_t1 = 0.2f,
    win_Icon_t2 = 0.3f,
    win_Icon_t3 = 0.5f,
    win_Icon_t4 = 0.3f;


    /// <summary>
    /// m_Timer fires the automatic return to the tour match group. m_Timer_AI fakes the AI
    /// opponent's reply to a rematch. Both are created paused and only advance while Update runs.
    /// </summary>
    private SimpleTimer m_Timer;
    private SimpleTimer m_Timer_AI;

    public Transform effectCoinStartTf;
    public Transform effectCoinEndTf;

    public Vector3 min_EffectCoinVelocity;

    public Vector3 max_EffectCoinVelocity;


    public GameObject vsResultContent; 
    private Sequence exp_ShowSequence;
    private Sequence coinBack_ShowSequence;
    private Sequence winIcon_ShowSequence;
    private Sequence vsResultContent_ShowSequence;

    public PoolData PData
    {
        get
        {
            return GameData.Instance().poolData;
        }
    }

    public NetData NData
    {
        get
        {
            return GameData.Instance().netData;
        }
    }


	void Awake () {
        Init_Timer();
	}


    /// <summary>
    /// The match-success flag is polled each frame outside tours. While it holds, StartPlay is
    /// called.
    /// </summary>
    void Update()
    {
        if (!PData.isTour)
        {
            NetData ndata = GameData.Instance().netData;
            if (ndata.MatchSuccess)
            {
                RematchSuccess();
            }
        }
        m_Timer.Update();
        m_Timer_AI.Update();
    }


    /// <summary>
    /// Back is refused (false) until AllAnimationOver has shown the back button. This keeps the
    /// results sequence from being skipped.
    /// </summary>
    public override bool IOnBackHide()
    {
        if(!back_Btn.gameObject.active)
        {
            return false;
        }
        HideOut(1);
        return true;
    }


    public override void IOnBackShow()
    {
        ShowIn(1);
    }


    /// <summary>
    /// Both timers are paused so a leftover countdown from an earlier showing cannot fire. The fade
    /// sequence is built once with auto-kill off and is restarted on later calls. Enter runs in the
    /// same frame, so the widgets are reset before the first faded frame.
    /// </summary>
    public void ShowIn(float duration)
    {
        if(m_Timer==null)
            Init_Timer();
        m_Timer.Pause();
        m_Timer_AI.Pause();
        GameMgr.Instance().M_MenuSceneCtr.ChangeState(null); 
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(duration)).SetAutoKill(false).OnComplete(ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart(true);
        }
        Util3D.SetItemVisible(this, true);
        Enter();
        m_IsVisible = true; 
    }


    /// <summary>
    /// Reuses one non-auto-killed fade-out sequence. HideOver runs when it completes and hides the
    /// object.
    /// </summary>
    public void HideOut(float duration)
    {
        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();
            m_HideOutSequence.Append(FadeOut(duration)).SetAutoKill(false).OnComplete(HideOver);
        }
        else
        {
            m_HideOutSequence.Restart(true);
        }
    }




    public override void HideOver()
    {
        base.HideOver();
        Util3D.SetItemVisible(this, false);
        m_IsVisible = false;
    }


    /// <summary>
    /// Timers are created paused. They start only when Restart is called from the tour-enter path
    /// or from OnRematch.
    /// </summary>
    void Init_Timer()
    {
        m_Timer = new SimpleTimer(4f);
        m_Timer.Init();
        m_Timer.Pause();


        m_Timer_AI = new SimpleTimer(3f);
        m_Timer_AI.Init();
        m_Timer_AI.Pause();

    }


    /// <summary>
    /// Sends effectCoinNum coins from the start transform to effectCoinEndTf, with velocities
    /// between the min and max vectors. When they land, effectCoinAimationOver continues the chain
    /// with the exp label.
    /// </summary>
    public void StartEffectCoin()
    {

        CoinDynamicEffectMgr coinEffectMgr = UIMgr2D.Instance().effectPanelCtr.coinDynamicEffectMgr;

        coinEffectMgr.Start1v1WinEffect(effectCoinNum, min_EffectCoinVelocity, max_EffectCoinVelocity
                                    , effectCoinSpanOverVy, effectCoinStartTf.transform.position
                                    , effectCoinEndTf.transform.position, 0)
                                    .SetOnComplete(effectCoinAimationOver);

        SoundManager.Instance().PlaySound2D(22, 0.8f);
    }



    /// <summary>
    /// Ids are grouped by offset: 8-ball ids start at 0, 9-ball at 100 and tour at 200. Subtracting
    /// startId gives the index within the group. For example, m_Id 203 with startId 200 gives index
    /// 3 and the name sprite "T8_Name3". Only tour shows the name sprite.
    /// </summary>
    public void UpdateUI_Mark(int type, int startId,bool isTour)
    {
        int index = PData.vsModeData.m_Id - startId;
        SpriteName.UpdateVsLogoName(type, index,mark_UISprite);
        if (isTour)
        {
            Util3D.SetItemVisible(mark_Name_UISprite, true);
            mark_Name_UISprite.spriteName = "T8_Name" + index;
        }
        else {
            Util3D.SetItemVisible(mark_Name_UISprite, false);
        }
    }


    /// <summary>
    /// Outside tours the coin total is always shown. In a tour it is shown only to the champion,
    /// and other players see the round label instead. tourTurn is zero-based, so tourTurn 0 reads
    /// "Round1".
    /// </summary>
    public void UpdateUI_WinCoin(bool isTour,bool isChampion)
    { 
        Util3D.SetItemVisible(winCoin_UIWidget, !isTour||(isTour&&isChampion)); 
        Util3D.SetItemVisible(turn_UILabel, (isTour && !isChampion));
        winCoin_UILabel.text = GameData.Instance().poolData.GetWinCoin()+""; 
        turn_UILabel.text = "Round"+(PData.tourTurn+1);
    }



    public void UpdateUI_Self(PlayerData data)
    {
        self_Name_UILabel.text = data.name;
        self_Lv_UILabel.text = data.lv + "";
        SpriteName.UpdateUISpriteName((int)ICON_TYPE.PLAYER, data.icon_id, self_Icon_UISprite); 
    }

    public void UpdateUI_Oppo(PlayerData data)
    {
        oppo_Name_UILabel.text = data.name;
        oppo_Lv_UILabel.text = data.lv + "";
        SpriteName.UpdateUISpriteName((int)ICON_TYPE.PLAYER, data.icon_id, oppo_Icon_UISprite); 
    }


    void UpdateUI_HideBtns()
    {
        Util3D.SetItemVisible(back_Btn,false);
        Util3D.SetItemVisible(facebook_Btn,false);
        Util3D.SetItemVisible(twitter_Btn,false);
        Util3D.SetItemVisible(rematch_Btn, false);
        Util3D.SetItemVisible(accept_Btn, false);
        Util3D.SetItemVisible(reject_Btn, false);
    }


    public void RematchSuccess()
    {  
        GameMgr.Instance().StartPlay();
    }



    /// <summary>
    /// Runs when m_Timer fires after a non-final tour match. The hide-over callback of the panel
    /// returned by RemovePanel is set after HideOut is started. When that hide finishes, the tour
    /// match group panel is shown.
    /// </summary>
    public void OnBack2TourVsMatchGroup()
    {
        Debug.Log(" ****** back 2 tour vs match group");
        m_Timer.Pause();
        BasePanel panel = GameMgr.Instance().M_MenuSceneCtr.RemovePanel();
        HideOut(1);
        panel.Delegate_OnHideOver = EnterTourVsMatchGroup;
    }


    void EnterTourVsMatchGroup()
    {
        GameMgr.Instance().M_MenuSceneCtr.ShowTourVSMatchPanel();
        UIMgr2D.Instance().menuPanelCtr.tourVsMatchGroupCtr.BackEnter();
    }



    public void UpdateUI_8Ball_Enter()
    {
        UpdateUI_Mark(0, 0,false); 
    }

    public void UpdateUI_9Ball_Enter()
    { 
        UpdateUI_Mark(2, 100,false);
    }


    /// <summary>
    /// A champion, or a player who lost connection, stays on this panel and leaves through the back
    /// button. Any other tour player is returned to the match group automatically after the
    /// 4-second timer.
    /// </summary>
    public void UpdateUI_8Ball_Tour_Enter()
    {
        PoolData pdata = GameData.Instance().poolData; 
        Debug.Log(" win tour ,i s champion ="+NData.winData.isTourChampion+" selfwin="+PData.isWin);
        if (NData.winData.isTourChampion || PData.loseConnectInTour)
        {

        }
        else
        {
            m_Timer.Delegate_OnTime = OnBack2TourVsMatchGroup;
            m_Timer.Restart(false);
        }
         
        UpdateUI_Mark(1, 200, true);
    } 


    public void UpdateUI_9Ball_Tour_Enter()
    {
        UpdateUI_8Ball_Tour_Enter();
    }


    /// <summary>
    /// Reads PData.isWin and not the argument. The button appears only outside tours, for the
    /// loser, and only when IsVsCoinEnough allows another match.
    /// </summary>
    void UpdateUI_RematchBtn(bool win)
    {
        if (PData.isTour)
        {
            return; 
        }

        if (!PData.isWin)
        {
            if (PData.IsVsCoinEnough())
            {
                Util3D.SetItemVisible(rematch_Btn, true);
            }
        }
    }


    /// <summary>
    /// The text uses NGUI colour markup, so the added exp appears in green. Position and alpha are
    /// reset before each run, so replays start from the hidden, lowered state.
    /// </summary>
    public void ShowExpAnimation()
    {
        Util3D.SetItemVisible(exp_UILabel, true);
        WinData data = NData.winData;
        exp_UILabel.text = "Exp: " + data.rewardExp+" + [00ff00]"+data.expAdd+"[-]";
        exp_UILabel.transform.localPosition = exp_StartPos;
        exp_UILabel.alpha = 0;
        if (exp_ShowSequence == null)
        {
            exp_ShowSequence = DOTween.Sequence();
            exp_ShowSequence.SetDelay(0.5f).Append(
            DOTween.To(() => exp_UILabel.alpha, x => exp_UILabel.alpha = x, 1, 0.5f))
            .Join(exp_UILabel.transform.DOLocalMove(exp_EndPos, 0.5f))
            .SetAutoKill(false)
            .OnComplete(ShowExpAnimationOver);  
        }
        exp_ShowSequence.Restart(true);
    }

    /// <summary>
    /// A winId of 0 counts as a tie. A tie shows no coin-back line and goes straight to
    /// AllAnimationOver.
    /// </summary>
    void ShowExpAnimationOver()
    {
        bool isTie = GameData.Instance().runningData.winId==0; 
        Util3D.SetItemVisible(coinBack_UILabel, !isTie);
        if (!isTie)
        {
            coinBack_UILabel.text = "CoinBack: " + NData.winData.backCoin;
            ShowCoinBackAnimation();
        }
        else
        {
            AllAnimationOver();
        }
    }


    void ShowCoinBackAnimationOver()
    {
        AllAnimationOver();
    }


    public   void ShowCoinBackAnimation()
    {
        coinBack_UILabel.transform.localPosition = coinBack_StartPos;
        coinBack_UILabel.alpha = 0;
        if (coinBack_ShowSequence == null)
        {
            coinBack_ShowSequence = DOTween.Sequence(); 
            coinBack_ShowSequence.Append(
            DOTween.To(() => coinBack_UILabel.alpha, x => coinBack_UILabel.alpha = x, 1, 0.5f))
            .Join(coinBack_UILabel.transform.DOLocalMove(coinBack_EndPos, 0.5f))
            .SetAutoKill(false)
            .OnComplete(ShowCoinBackAnimationOver);
        }
        coinBack_ShowSequence.Restart(true);
    }


    /// <summary>
    /// Unlike the other sequences, this one is built fresh on every call. OnFacebook also calls
    /// this method to replay the icon intro.
    /// </summary>
    public void ShowWinIconAnimation()
    {
        Util3D.SetItemVisible(win_Icon_UISprite, true);
        win_Icon_UISprite.transform.localPosition = win_Icon_Start_Pos;
        win_Icon_UISprite.transform.localScale = Vector3.one*win_Icon_s0;
       Vector3 tv = PData.isWin?win_Icon_Pot_Self: win_Icon_Pot_Oppo;
        
        winIcon_ShowSequence = DOTween.Sequence(); 
        winIcon_ShowSequence
           .Append(win_Icon_UISprite.transform.DOScale(Vector3.one*win_Icon_s1, win_Icon_t0).SetEase(Ease.InSine))
           .Append(win_Icon_UISprite.transform.DOScale(Vector3.one*win_Icon_s2, win_Icon_t1).SetEase(Ease.InSine))
           .Append(win_Icon_UISprite.transform.DOScale(Vector3.one, win_Icon_t2))
           .Append( win_Icon_UISprite.transform.DOLocalMove(tv,win_Icon_t3).SetDelay(win_Icon_t4))
            .OnComplete(WinIconAnimationOver);
        winIcon_ShowSequence.Restart(true);
    }


    /// <summary>
    /// Waits delay_ShowWinCoin seconds (0.3 by default) before the result content zooms in.
    /// </summary>
    void WinIconAnimationOver()
    {
        DOVirtual.DelayedCall(delay_ShowWinCoin, ShowVsResultContentAnimation);
    }

    public float delay_ShowWinCoin = 0.3f;

    /// <summary>
    /// The content starts at 5x scale and shrinks to 1x over 0.3 s.
    /// </summary>
    public void ShowVsResultContentAnimation()
    {
        Util3D.SetItemVisible(vsResultContent, true);
        UpdateUI_WinCoin(GameData.Instance().poolData.isTour, NData.winData.isTourChampion);
        vsResultContent.transform.localScale = Vector3.one * 5f; 
        if (vsResultContent_ShowSequence == null)
        {
            vsResultContent_ShowSequence = DOTween.Sequence();
            vsResultContent_ShowSequence
                .Append(vsResultContent.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InSine))
                .SetAutoKill(false)
                .OnComplete(ShowVsResultContentAnimationOver);
        }
        vsResultContent_ShowSequence.Restart(true);
    }


    /// <summary>
    /// Coins fly only when the contest is finished; an intermediate tour round skips to the exp
    /// label.
    /// </summary>
    void ShowVsResultContentAnimationOver()
    {
        if (IsContestOver())
        {
            ShowWinCoinAnimation();
        }
        else
        {
            ShowExpAnimation();
        }
    }


    /// <summary>
    /// Overrides any effectCoinEndTf set in the inspector, so the coins always land on the winner's
    /// avatar.
    /// </summary>
    public void ShowWinCoinAnimation()
    {
        if (PData.isWin)
        {
            effectCoinEndTf = self_Icon_UISprite.transform;
        }
        else
        {
            effectCoinEndTf = oppo_Icon_UISprite.transform;
        }
        StartEffectCoin();
    }


    public void effectCoinAimationOver()
    {
        ShowExpAnimation();
    }

    /// <summary>
    /// The end of the animation chain. The back button, and the ad and rating handling, appear only
    /// when the contest is over. Mid-tour players wait for m_Timer instead.
    /// </summary>
    void AllAnimationOver()
    {
        UpdateUI_RematchBtn(PData.isWin);
        if (IsContestOver())
        {
            Util3D.SetItemVisible(back_Btn, true);
            GameMgr.Instance().M_PlaySceneCtr.HandleADAndRate();
        }
    }

    /// <summary>
    /// True outside tours, or in a tour when the player is champion or lost connection. Mid-tour
    /// winners get false.
    /// </summary>
    bool IsContestOver()
    {
        bool isTourChampion = NData.winData.isTourChampion;
        return !PData.isTour || (PData.isTour && isTourChampion) || (PData.isTour && PData.loseConnectInTour);
    }



    /// <summary>
    /// Resets every widget that the animation chain reveals, so a repeated showing starts hidden. A
    /// pool type other than 8-ball or 9-ball leaves the mark sprite unchanged.
    /// </summary>
    void Enter()
    {  
        UpdateUI_HideBtns();   
        Util3D.SetItemVisible(vsResultContent, false); 
        Util3D.SetItemVisible(coinBack_UILabel, false);
        Util3D.SetItemVisible(exp_UILabel, false);

        UpdateUI_Self(PData.selfData);
        UpdateUI_Oppo(PData.opponentData);

        oppoTalkGroupCtr.HideContent();
        selfTalkGroupCtr.HideContent();
        Util3D.SetItemVisible(win_Icon_UISprite, false);
      
        switch (PData.poolType)
        {
            case (int)PoolType.EIGHTBALL:
                if(PData.isTour)
                    UpdateUI_8Ball_Tour_Enter();
                else
                    UpdateUI_8Ball_Enter();
                break;
            case (int)PoolType.NINEBALL:
                if (PData.isTour)
                    UpdateUI_9Ball_Tour_Enter();
                else
                    UpdateUI_9Ball_Enter();
                break;
        } 
    }

    public override void ShowOver()
    {
        base.ShowOver();
        ShowWinIconAnimation();
    }

    /// <summary>
    /// If the opponent's rematch request is still pending (RUNNING), it is declined before quitting
    /// the match.
    /// </summary>
    public void OnBack()
    {
        menuPanelCtr.Back();
        if (GameData.Instance().netData.rematchState == ReMatchState.RUNNING)
        {
            NetMgr.Instance().AcceptChallenge(false);
        }
        NetMgr.Instance().MatchQuit();
        AudioManager.PlaySound_Btn();
    }

    public void OnTwitter()
    {
        AudioManager.PlaySound_Btn();
    }

    public void OnFacebook()
    {
        ShowWinIconAnimation();
    }

    /// <summary>
    /// An AI opponent never accepts: after 3 s OnRematchResponseAI shows a refusal. A human
    /// opponent gets a network request, and the answer comes back through
    /// OnNetResponse_RematchAccpet.
    /// </summary>
    public void OnRematch()
    {
        if(PData.isOpponentAI)
        {
            m_Timer_AI.Delegate_OnTime = OnRematchResponseAI;
            m_Timer_AI.Restart(false);
        }
        else
        {
            NetMgr.Instance().Rematch();
        }
        selfTalkGroupCtr.Talk("I want to play again!");
        AudioManager.PlaySound_Btn();
    }


    public void OnRematchResponseAI()
    { 
        Util3D.SetItemVisible(rematch_Btn, false); 
        oppoTalkGroupCtr.Talk("I can't play!");
        m_Timer_AI.Pause();
        AudioManager.PlaySound_Btn();
    }

    public void OnReject()
    {
        NetMgr.Instance().AcceptChallenge(false);
        selfTalkGroupCtr.Talk("I can't play!");
        Util3D.SetItemVisible(accept_Btn, false);
        Util3D.SetItemVisible(reject_Btn, false);
        AudioManager.PlaySound_Btn();
    }

    public void OnAccept()
    {
        NetMgr.Instance().AcceptChallenge(true);
        selfTalkGroupCtr.Talk("I want to play again!");
        Util3D.SetItemVisible(reject_Btn, false);
        Util3D.SetItemVisible(accept_Btn, false);
        AudioManager.PlaySound_Btn();
    }

    /// <summary>
    /// A refusal sets rematchState to FAILED. The rematch button is hidden whatever the answer.
    /// </summary>
    public void OnNetResponse_RematchAccpet(bool accept)
    {
        Util3D.SetItemVisible(rematch_Btn, false);
        if (accept)
        {
            oppoTalkGroupCtr.Talk("I want to play again!");
        }
        else
        {
            oppoTalkGroupCtr.Talk("I can't play!");
            GameData.Instance().netData.rematchState = ReMatchState.FAILED;
        }
    }

    /// <summary>
    /// Setting rematchState to RUNNING lets OnBack decline this request if the player leaves
    /// without answering.
    /// </summary>
    public void OnNetResponse_RematchRequest()
    {
        Util3D.SetItemVisible(reject_Btn, true);
        Util3D.SetItemVisible(accept_Btn, true);
        oppoTalkGroupCtr.Talk("I want to play again!");
        GameData.Instance().netData.rematchState = ReMatchState.RUNNING;
    }
}
