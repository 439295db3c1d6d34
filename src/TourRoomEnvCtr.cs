/*
 * Shows a room's visual status: a waiting or playing label, a win marker placed over the winner's
 * side, the VS sprite and a pulsing light. The light is a reusable DOTween sequence. When it
 * completes it reports back to the owning room, which then fires its start callback.
 */
using DG.Tweening;
using UnityEngine;

public class TourRoomEnvCtr : MonoBehaviour {
    public TourRoomCtr tourRoomCtr;
    public UISprite state_UISprite;
    public UILabel state_Dsp_UISprite;
    public UISprite win_UISprite;
    public UISprite vs_UISprite;
    public UISprite light_UISprite;
    private Sequence lightSequence;

    /// <summary>
    /// Local x positions for the win marker over player 1's and player 2's sides.
    /// </summary>
    private float player1LocX = -46f;
    private float player2LocX = 46f;

   

    public void PlayLightAnimation() {
        Util3D.SetItemVisible(light_UISprite, true);
        light_UISprite.alpha = 0.2f;
        if (lightSequence == null) {
            // Built once with auto-kill off so later calls can Restart it. It fades alpha to 1
            // over one second, loops four times, and OnComplete fires only after the last loop.
            lightSequence = DOTween.Sequence();
            lightSequence.Append(DOTween.To(() => light_UISprite.alpha, x => light_UISprite.alpha = x, 1f, 1f).SetEase(Ease.InSine))
                .SetLoops(4).SetAutoKill(false)
                .OnComplete(OnComplete);
        } else {
            lightSequence.Restart();
        }
    }

    private void OnComplete() {
        tourRoomCtr.OnStartAnimtionComplete();
    }

    public void ShowBase() {
        Util3D.SetItemVisible(state_UISprite,false);
        Util3D.SetItemVisible(win_UISprite, false);
        Util3D.SetItemVisible(light_UISprite, false);
        Util3D.SetItemVisible(vs_UISprite, true);
        if (lightSequence != null) {
            // Paused rather than killed so PlayLightAnimation can restart the same sequence.
            lightSequence.Pause();
        }
        
    }

    public void ShowWaitting(int roomId) {
        // Turn-0 rooms (ids below 4) show no status label while waiting.
        if (roomId < 4) {
            return;
        }

        Util3D.SetItemVisible(state_UISprite, true);
        state_Dsp_UISprite.text = "waitting...";
    }

    public void ShowPlaying(int roomId) {
        Util3D.SetItemVisible(state_UISprite, true);
        state_Dsp_UISprite.text = "playing...";
    }

    public void ShowEnd(int roomId, bool isPlayer1Win) {
        Util3D.SetItemVisible(state_UISprite, false);
        ShowWin(isPlayer1Win);
    }

    private void ShowWin(bool isPlayer1Win) {
        Util3D.SetItemVisible(win_UISprite,true);
        SetUILocPotX(win_UISprite ,isPlayer1Win? player1LocX: player2LocX);
    }

    private void SetUILocPotX(UIWidget widget, float locX) {
        // localPosition returns a copied Vector3, so the changed copy must be written back to take
        // effect.
        Vector3 localPos = widget.transform.localPosition;
        localPos.x = locX;
        widget.transform.localPosition = localPos;
    }
}
