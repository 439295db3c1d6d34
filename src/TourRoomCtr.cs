/*
 * Drives one tournament room's display. The room's data is the entry at index id in the network
 * tour data. OnNetResponse turns that data and the current tour turn into one of four states.
 * UpdateState_New then draws that state through the environment controller and the two side
 * controllers. Animation completion callbacks fire once: the owner assigns a delegate, the
 * matching On...Complete method runs it and then clears it.
 */
using UnityEngine;

public class TourRoomCtr : MonoBehaviour {
    public const int STATE_NONE = -1;
    public const int STATE_WATTING =0;
    public const int STATE_PLAYING =1;
    public const int STATE_END =2;

    public delegate void Callback();
    public TourRoomCtr.Callback CallBack_StartAnimationComplete;
    public TourRoomCtr.Callback CallBack_LoseAnimationComplete;
    public TourRoomCtr.Callback CallBack_WinAnimationComplete;
    

    public int id;

    public TourRoomEnvCtr tourRoomEnvCtr;
    public TourRoleGroupCtr roleGroupCtr1;
    public TourRoleGroupCtr roleGroupCtr2;

    private int state= STATE_NONE;

    public void OnStartAnimtionComplete() {
        if (CallBack_StartAnimationComplete != null) {
            CallBack_StartAnimationComplete();
            // Cleared after it runs so a later completion does not repeat the handler; the owner
            // must assign it again before each play.
            CallBack_StartAnimationComplete = null;
        }
    }

    public void OnLoseAnimationComplete() {
        if (CallBack_LoseAnimationComplete != null) {
            CallBack_LoseAnimationComplete();
            CallBack_LoseAnimationComplete =  null;
        }
    }

    public void OnWinAnimationComplete() {
        if (CallBack_WinAnimationComplete != null) {
            CallBack_WinAnimationComplete();
            CallBack_WinAnimationComplete = null;
        }
    }
    public PoolData PData {
        get {
            return GameData.Instance().poolData;
        }
    }

    public TourRoomData TRData {
        get {
            // id must be a valid index into tourRoomDatas; every read of room data goes through
            // this lookup, so it always sees the current entry.
            return GameData.Instance().netData.tourData.tourRoomDatas[id];
        }
    }

    public bool Player1Valid {
        get {
            return TRData.player1.isValid;
        }
    }

    public bool Player2Valid {
        get {
            return TRData.player2.isValid;
        }
    }

    /// <summary>
    /// Only sets the state field; nothing is redrawn until UpdateState_New runs.
    /// </summary>
    public void OnNetResponse() {
       
        int curTourTurn = PData.tourTurn;
        if (curTourTurn == 0) {
            //小组赛
            if (id < 4) {
                // In turn 0 only rooms with id below 4 take part; the other rooms stay blank.
                state = STATE_WATTING;
            } else {
                state = STATE_NONE;
            }
        } else {
            //淘汰赛
            bool isNoAnyPlayer =  !Player1Valid && !Player2Valid;
            if (isNoAnyPlayer) {
                state = STATE_NONE;
            } else {
                // Player 1's inRoomState decides unless only player 2 is valid. 0 maps to playing,
                // 3 to waiting and any other value to end, so inRoomState 1 gives STATE_END.
                TourRoomPlayer player =  Player1Valid? TRData.player1 : TRData.player2;
                if (player.inRoomState == 0) {
                    state = STATE_PLAYING;
                } else if (player.inRoomState == 3) {
                    state = STATE_WATTING;
                } else{
                    state = STATE_END;
                }
            }
            
        }
    }

    /// <summary>
    /// Redraws the current state on every call; a value outside the four constants draws nothing.
    /// </summary>
    public void UpdateState_New() {
       
        switch (state) {
            case STATE_NONE:
            UpdateState_None();
                break;
            case STATE_WATTING:
            UpdateState_Waitting();
                break;
            case STATE_PLAYING:
            UpdateState_Playing();
                break;
            case STATE_END:
            UpdateState_End();
                break;
        }
    }

    

    private void UpdateState_None() {
        tourRoomEnvCtr.ShowBase();
        roleGroupCtr1.SetEmpty();
        roleGroupCtr2.SetEmpty();
    }

    private void UpdateState_Waitting() {
        tourRoomEnvCtr.ShowWaitting(id);
        roleGroupCtr1.UpdateUI_Waitting(TRData.player1,id);
        roleGroupCtr2.UpdateUI_Waitting(TRData.player2,id);
    }

    private void UpdateState_Playing() {
        tourRoomEnvCtr.ShowPlaying(id);
        // IsSelfIn tells each side whether the local player sits in this room.
        roleGroupCtr1.UpdateUI_Playing(TRData.player1, id, IsSelfIn());
        roleGroupCtr2.UpdateUI_Playing(TRData.player2, id, IsSelfIn());
    }

    private void UpdateState_End() {
        // Player 1 counts as the winner only when its inRoomState is 1; any other value puts the
        // win marker on player 2's side.
        tourRoomEnvCtr.ShowEnd(id, TRData.player1.inRoomState == 1);
        roleGroupCtr1.UpdateUI_End(TRData.player1, id);
        roleGroupCtr2.UpdateUI_End(TRData.player2 ,id);
    }

    public void PlayStartAnimation() {
        tourRoomEnvCtr.PlayLightAnimation();
    }

    public void PlayLoseAnimation() {
        // Plays on side 1 when player 1 is the local player, otherwise on side 2, even if self is
        // in neither slot.
        if (TRData.player1.isSelf) {
            roleGroupCtr1.PlayLoseAnimation(this);
        } else {
            roleGroupCtr2.PlayLoseAnimation(this);
        }
    }

    public void PlayWinAnimation() {
        if (TRData.player1.isSelf) {
            roleGroupCtr1.PlayWinAnimation(this);
        } else {
            roleGroupCtr2.PlayWinAnimation(this);
        }
    }

    public bool IsSelfIn() {
        TourRoomData trd = GameData.Instance().netData.tourData.tourRoomDatas[id];
        return trd.player1.isSelf || trd.player2.isSelf;
    }

    public void ResetAll() {
        // Restores the empty look without touching state, so the next UpdateState_New redraws the
        // last state set.
        UpdateState_None();
    }
}
