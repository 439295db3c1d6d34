/*
 * Runs the tournament bracket screen over turns 0 to 3 with seven room controllers: rooms 0 to 3
 * for turn 0, rooms 4 and 5 for turn 1, and room 6 for the final. FirstEnter opens at turn 0 and
 * plays the light animation in the local player's room; when it completes, StartGame runs.
 * BackEnter advances the turn and plays a lose or win animation. A loss, or a win at turn 3, shows
 * the back button. A win at turn 1 or 2 sets a prepare flag. While tourState is 2, Up runs every
 * frame and turns that flag into the next light animation once the match state is SUCCESS.
 */
using DG.Tweening;
using UnityEngine;

public class TourVsMatchGroupCtr : DoTweenAnimationPanel {

    public UILabel waitting_UILabel;
    public UILabel rewardCoin_UILabel;
    public TourRoomCtr[] tourRoomCtrs;

    public UISprite mark_UISprite;
    public UISprite mark_Name_UISprite;
    public UIButton backBtn;

    public PoolData PData {
        get {
            return GameData.Instance().poolData;
        }
    }
    public NetData NData {
        get {
            return GameData.Instance().netData;
        }
    }

    /// <summary>
    /// prepareTurnN marks that the turn-N win animation has finished; handlePrepareTurnN makes the
    /// following light animation start once, although CheckTurnStart runs every frame.
    /// </summary>
    private bool prepareTurn1 = false;
    private bool handlePrepareTurn1 = false;

    private bool prepareTurn2 = false;
    private bool handlePrepareTurn2 = false;

    public override bool IOnBackHide() {
        // Back is only honoured once the back button is shown, which happens after a lose
        // animation or the final win animation.
        if (!Util3D.IsActive(backBtn)) {
            return false;
        }
        HideOut(1f);
        ExitRoom();
        HideOut(1f);
        return true;
    }

    public override void IOnBackShow() {
        ShowIn(1f);
    }

    public  void ShowIn(float duration) {
        Util3D.SetItemVisible(this, true);
        if (m_ShowInSequence == null) {
            m_ShowInSequence = DOTween.Sequence();
            // Built once with auto-kill off so repeated shows restart the same fade; ShowOver runs
            // when it ends.
            m_ShowInSequence.Append(FadeIn(duration)).SetAutoKill(false).OnComplete(ShowOver);
            
        } else {
            m_ShowInSequence.Restart();
        }
        m_Showing = true;
        m_IsVisible = true;
        Debug.Log(" show in ....");
    }

    public void HideOut(float duration) {
        if (m_HideOutSequence == null) {
            m_HideOutSequence = DOTween.Sequence();
            // Reused in the same way; the panel is only deactivated in HideOver, once the fade
            // finishes.
            m_HideOutSequence.Append(FadeOut(duration)).SetAutoKill(false).OnComplete(HideOver);
          
        } else {
            m_HideOutSequence.Restart();
        }
    }

    public void OnBack() {
        UIMgr2D.Instance().menuPanelCtr.Back();
        AudioManager.PlaySound_Btn();
    }

    public override void ShowOver() {
        base.ShowOver();
    }

    public override void HideOver() {
        base.HideOver();
        Util3D.SetItemVisible(this,false);
        m_IsVisible = false;
    }


    public void UpdateUI_Enter() {
        // The label counts from 1, so turn 0 shows "Round1".
        waitting_UILabel.text = "Round" + (PData.tourTurn + 1);
        rewardCoin_UILabel.text = PData.GetWinCoin() + "";
        int sortBoardId = PData.vsModeData.m_Id - 200;
        SpriteName.UpdateVsLogoName(1, sortBoardId, mark_UISprite);
        mark_Name_UISprite.spriteName = "T8_Name"+sortBoardId;
        Util3D.SetItemVisible(backBtn, false);
    }

    public void UpdateUI_BackEnter() {
        int turn = PData.tourTurn;
        // BackEnter has already advanced tourTurn, so after a loss the shown round steps back one,
        // then it is clamped to 1..3. For example, tourTurn 1 with a loss gives turn 0 and
        // "Round1"; tourTurn 3 with a win gives 4, clamped to "Round3".
        if (!PData.isWin) {
            turn--;
        }
        int showTurn = Mathf.Clamp(turn + 1, 1, 3);
        waitting_UILabel.text = "Round" + showTurn;
        Util3D.SetItemVisible(backBtn, false);
    }


    void Update() {
        Up();
    }

    public void ExitRoom() {
        // Both branches reset turn and state to 0, reinitialise the tour data and quit the match.
        // Setting the match state to NONE then stops IsMatchSuccess from reporting success.
        if (PData.tourTurn == 0) {
            ExitTourMatch();
        } else {
            ExitTourContest();
        }
        GameData.Instance().netData.matchState = MatchState.NONE;
    }

    public void ExitTourMatch() {
        PData.tourTurn = 0;
        PData.tourState = 0;
        NData.tourData.InitAll();
        NetMgr.Instance().MatchQuit();
    }

    public void ExitTourContest() {
        PData.tourTurn = 0;
        PData.tourState = 0;
        NData.tourData.InitAll();
        NetMgr.Instance().MatchQuit();
    }

    public void StartGame() {
        // Moving tourState off 2 stops Up from refreshing rooms or starting turns.
        PData.tourState = 3;
        GameMgr.Instance().StartPlay();
    }

    public void FirstEnter() {
        ResetAllRoom();
        Init_Var();
        // The prepare flags are cleared only here, so they carry across BackEnter calls within one
        // tournament.
        PData.tourTurn = 0;
        PData.tourState = 2;
        UpdateUI_Enter();
        HandleEnterOnTurn(PData.tourTurn, PData.isWin);
    }

    public void BackEnter() {

        ResetAllRoom();
        // Each return advances the turn before the result animation plays; after the first game
        // tourTurn is 1.
        PData.tourTurn++;
        PData.tourState = 2;
        UpdateUI_BackEnter();
        HandleEnterOnTurn(PData.tourTurn, PData.isWin);

    }

    public void Up() {
        if (PData.tourState == 2) {
            UpdateRoom_New();
            // Rooms refresh every frame while tourState is 2, but the next turn's start waits for
            // a successful match.
            if (IsMatchSuccess()) {
                CheckTurnStart(PData.tourTurn);
            }
        }
    }

    private bool IsMatchSuccess() {
        return GameData.Instance().netData.matchState == MatchState.SUCCESS;
    }

    public void UpdateRoom_New() {
        TourData data = NData.tourData;
        if (data.isValid) {
            // Room states are re-derived only when tourData.isValid is set. The flag is then
            // cleared so each response is applied once, while rooms are still redrawn every frame.
            // Needs at least seven room controllers.
            for (int i = 0; i < 7; i++) {
                tourRoomCtrs[i].OnNetResponse();
            }
            data.isValid = false;
        }

        for (int i = 0; i < 7; i++) {
            tourRoomCtrs[i].UpdateState_New();
        }
        
    }

    /// <summary>
    /// isWin picks the lose or win branch; turn values outside 0 to 3 do nothing.
    /// </summary>
    public void HandleEnterOnTurn(int turn,bool isWin) {
        Debug.LogError(" tour handleEnter on turn =" + turn + " isWin=" + isWin);
        switch (turn) {
            case 0:
            HandleEnterOnTurn_0();
                break;
            case 1:
            HandleEnterOnTurn_1(isWin);
                break;
            case 2:
            HandleEnterOnTurn_2(isWin);
                break;
            case 3:
            HandEnterOnTurn_3(isWin);
                break;
        }
    }

    private void HandleEnterOnTurn_0() {
        StartPlayAnimation(0);
    }

    private void HandleEnterOnTurn_1(bool isWin) {
        TourRoomCtr ctr;
        if (!isWin) {
            // A loss plays in the player's turn-0 room, while a win plays in the player's turn-1
            // room.
            ctr = GetCurSelfAtTourRoom(0);
            ctr.PlayLoseAnimation();
            ctr.CallBack_LoseAnimationComplete = OnTurn1_FailAnimationComplete;
        } else {
            ctr = GetCurSelfAtTourRoom(1);
            ctr.PlayWinAnimation();
            ctr.CallBack_WinAnimationComplete = OnTurn1_WinAnimationComplete;
        }
    }

    private void HandleEnterOnTurn_2(bool isWin) {
        TourRoomCtr ctr;
        if (!isWin) {
            ctr = GetCurSelfAtTourRoom(1);
            ctr.PlayLoseAnimation();
            ctr.CallBack_LoseAnimationComplete = OnTurn2_FailAnimationComplete;
        } else {
            ctr = GetCurSelfAtTourRoom(2);
            ctr.PlayWinAnimation();
            ctr.CallBack_WinAnimationComplete = OnTurn2_WinAnimationComplete;
        }
    }

    private void HandEnterOnTurn_3(bool isWin) {
        // Turn 3 plays the lose or win animation in the final room, depending on isWin.
        TourRoomCtr ctr = GetCurSelfAtTourRoom(2);
        if (!isWin) {
            ctr.PlayLoseAnimation();
            ctr.CallBack_LoseAnimationComplete = OnTurn3_FailAnimationComplete;
        } else {
            ctr.PlayWinAnimation();
            ctr.CallBack_WinAnimationComplete = OnTurn3_WinAnimationComplete;
        }
    }

    private void OnTurn3_WinAnimationComplete() {
        Util3D.SetItemVisible(backBtn, true);
        waitting_UILabel.text = "You win";
    }

    private void OnTurn1_FailAnimationComplete() {
        Debug.LogError(" ------ onturn 1 fail animation complete");
        Util3D.SetItemVisible(backBtn, true);
        waitting_UILabel.text = "You lose";
    }

    private void OnTurn1_WinAnimationComplete() {
        Debug.LogError(" ------ onturn 1 win animation complete");
        // Only flags the next turn; CheckTurnStart starts the turn-1 light animation once the
        // match succeeds.
        prepareTurn1 = true;
        handlePrepareTurn1 = false;
    }

    private void OnTurn2_FailAnimationComplete() {
        Util3D.SetItemVisible(backBtn, true);
        waitting_UILabel.text = "You lose";
    }

    private void OnTurn2_WinAnimationComplete() {
        prepareTurn2 = true;
        handlePrepareTurn2 = false;
    }

    private void OnTurn3_FailAnimationComplete() {
        Util3D.SetItemVisible(backBtn, true);
        waitting_UILabel.text = "You lose";
    }

    private void Init_Var() {
        prepareTurn1 = false;
        handlePrepareTurn1 = false;

        prepareTurn2 = false;
        handlePrepareTurn2 = false;
    }

    private void StartPlayAnimation(int turn) {
        TourRoomCtr ctr = GetCurSelfAtTourRoom(turn);
        ctr.tourRoomEnvCtr.PlayLightAnimation();
        // The callback is set just after the sequence starts. DOTween completes it on later
        // frames, after four one-second loops, and StartGame runs then.
        ctr.CallBack_StartAnimationComplete = StartGame;
    }

    private void CheckTurnStart(int turn) {
        switch (turn) {
            case 0:
                // Turn 0 needs nothing here because FirstEnter starts its light animation
                // directly.
                break;
            case 1:
                if (prepareTurn1 && !handlePrepareTurn1) {
                    handlePrepareTurn1 = true;
                    StartPlayAnimation(1);
                }
                break;
            case 2:
                if (prepareTurn2 && !handlePrepareTurn2) {
                    handlePrepareTurn2 = true;
                    StartPlayAnimation(2);
                }
                break;
        }
    }




    /// <summary>
    /// Searches only the rooms of that turn and returns the first one holding the local player. Any
    /// turn above 1 checks room 6 alone, and the result is null when the player is in none of them.
    /// </summary>
    private TourRoomCtr GetCurSelfAtTourRoom(int turn) {
        if (turn == 0) {
            for (int i = 0; i < 4; i++) {
                if (tourRoomCtrs[i].IsSelfIn()) {
                    return tourRoomCtrs[i];
                }
            }
        } else if (turn == 1) {
            for (int i = 4; i < 6; i++) {
                if (tourRoomCtrs[i].IsSelfIn()) {
                    return tourRoomCtrs[i];
                }
            }
        }
        else
        {
            if (tourRoomCtrs[6].IsSelfIn()) return tourRoomCtrs[6];
        }
        return null;
    }

    public void ResetAllRoom() {
        for (int i = 0; i < tourRoomCtrs.Length; i++) {
            // Returns every room to its empty look without changing room states.
            tourRoomCtrs[i].ResetAll();
        }
    }
}
