/*
 * Draws one player's slot in the tournament display: icon, frame, name, highlight, an out marker
 * and the remaining-ball indicator. Callers pass a TourRoomPlayer and a room id to
 * UpdateUI_Waitting, UpdateUI_Playing or UpdateUI_End, and names are shown only when roomId is
 * greater than 3. PlayLoseAnimation and PlayWinAnimation shrink the frame from double size and
 * report completion back to the TourRoomCtr passed in most recently.
 */
using UnityEngine;
using DG.Tweening;

public class TourRoleGroupCtr : MonoBehaviour
{
    public UISprite light_UISprite;
    public UISprite icon_UISprite;
    public UISprite frame_UISprite;
    public UISprite out_UISprite;
    public UILabel name_UILabel;

    public UISprite leftBall_UISprite;
    public UILabel leftBall_UILabel;

    /// <summary>
    /// Stored by the playing and end updates and read by StartLoseAnimation.
    /// </summary>
    private int roomId;
    private TourRoomCtr tourRoomCtr;

    /// <summary>
    /// Each sequence is built on its first play and kept with auto-kill off, so later plays restart
    /// it.
    /// </summary>
    private Sequence loseSequence;
    private Sequence winSequence;

    /// <summary>
    /// Highlight colours: turnColor marks the turn holder in other rooms, and selfColor marks the
    /// local player.
    /// </summary>
    private Color turnColor = Color.white;
    private Color selfColor = new Color(1, 0.57647f, 0.02353f, 1);

    public void UnLight()
    {
        Util3D.SetItemVisible(light_UISprite, false);
    }
    public void Light()
    {
        Util3D.SetItemVisible(light_UISprite, true);
    }

    public void UnGray()
    {
        icon_UISprite.color = Color.white;
        frame_UISprite.color = Color.white;
    }
    public void Gray()
    {
        icon_UISprite.color = Color.black;
        frame_UISprite.color = Color.black;
    }

    public void SetEmpty()
    {
        Util3D.SetItemVisible(icon_UISprite, false);
        Util3D.SetItemVisible(out_UISprite, false);
        Util3D.SetItemVisible(name_UILabel, false);
        Util3D.SetItemVisible(light_UISprite, false);
        Util3D.SetItemVisible(leftBall_UISprite, false);
        // Resets any black tint left from an earlier loss before the slot is reused.
        UnGray();
    }

    public void UpdateUI_Waitting(TourRoomPlayer player, int roomId)
    {
        Util3D.SetItemVisible(out_UISprite, false);
        Util3D.SetItemVisible(name_UILabel, false);
        if (player.isValid)
        {
            // The name is shown only for valid players in rooms above 3, because it was hidden
            // just before.
            Util3D.SetItemVisible(name_UILabel, roomId > 3);
            name_UILabel.text = player.name;
            Util3D.SetItemVisible(light_UISprite, player.isSelf);
            SetLightColor(player.isSelf);
            Util3D.SetItemVisible(icon_UISprite, true);
            SpriteName.UpdateUISpriteName(14, player.icon, icon_UISprite);
        }
        else
        {
            Util3D.SetItemVisible(light_UISprite, false);
            Util3D.SetItemVisible(icon_UISprite, false);
        }
    }

    public void UpdateUI_Playing(TourRoomPlayer player, int roomId, bool isSelfRoom)
    {
        this.roomId = roomId;
        Util3D.SetItemVisible(out_UISprite, false);
        Util3D.SetItemVisible(this.name_UILabel, (roomId > 3));
        if (player.isValid)
        {
            name_UILabel.text = player.name;

            // This first highlight setting is overridden by both branches below.
            Util3D.SetItemVisible(light_UISprite, player.isSelf);
            Util3D.SetItemVisible(icon_UISprite, true);
            SpriteName.UpdateUISpriteName(14, player.icon, icon_UISprite);

            if (isSelfRoom)
            {
                Util3D.SetItemVisible(light_UISprite, player.isSelf);
                light_UISprite.color = selfColor;
            }
            else
            {
                // In other rooms, the highlight marks the player whose play_id is 0, drawn in
                // white.
                Util3D.SetItemVisible(light_UISprite, player.play_id == 0);
                light_UISprite.color = turnColor;
                // Camps 2 and 3 differ only in the sprite used when more than one ball is left;
                // with exactly one ball left, both show the eight sprite and hide the count label.
                // Other camp values leave the indicator as it was.
                if (player.camp == 2)
                {
                    Util3D.SetItemVisible(leftBall_UISprite, true);
                    if (player.left_ball_count == 1)
                    {
                        this.leftBall_UISprite.spriteName = SpriteName.EIGHT_COLOR;
                        Util3D.SetItemVisible(leftBall_UILabel, false);
                    }
                    else
                    {
                        this.leftBall_UISprite.spriteName = SpriteName.SMALL_COLOR;
                        // Only the text is set here; the label's visibility stays as earlier calls
                        // left it.
                        this.leftBall_UILabel.text = player.left_ball_count_str;
                    }
                }
                else if (player.camp == 3)
                {
                    Util3D.SetItemVisible(leftBall_UISprite, true);
                    if (player.left_ball_count == 1)
                    {
                        this.leftBall_UISprite.spriteName = SpriteName.EIGHT_COLOR;
                        Util3D.SetItemVisible(leftBall_UILabel, false);
                    }
                    else
                    {
                        this.leftBall_UISprite.spriteName = SpriteName.BIG_COLOR;
                        this.leftBall_UILabel.text = player.left_ball_count_str;
                    }
                }
            }
        }
    }

    private void SetLightColor(bool isSelf)
    {
        if (isSelf)
        {
            light_UISprite.color = selfColor;
        }
        else
        {
            light_UISprite.color = turnColor;
        }
    }

    public void UpdateUI_End(TourRoomPlayer player, int roomId)
    {
        // roomId must be stored before StartLoseAnimation, which reads the field to decide whether
        // to show the name label.
        this.roomId = roomId;
        Util3D.SetItemVisible(this.name_UILabel, false);
        Util3D.SetItemVisible(this.leftBall_UISprite, false);

        // Any inRoomState other than 1 grays the slot and shows the out marker; state 1 hides the
        // marker.
        if (player.inRoomState != 1)
        {
            StartLoseAnimation(player);
        }
        else
        {
            if (roomId > 3)
            {
                Util3D.SetItemVisible(this.name_UILabel, true);
            }
            Util3D.SetItemVisible(out_UISprite, false);
        }

        // For invalid players, the icon and highlight keep their previous state.
        if (player.isValid)
        {
            name_UILabel.text = player.name;
            Util3D.SetItemVisible(light_UISprite, player.isSelf);
            SetLightColor(player.isSelf);
            Util3D.SetItemVisible(icon_UISprite, true);
            SpriteName.UpdateUISpriteName(14, player.icon, icon_UISprite);
        }

    }

    private void StartLoseAnimation(TourRoomPlayer player)
    {
        Gray();
        Util3D.SetItemVisible(out_UISprite, true);
        if (roomId > 3)
        {
            Util3D.SetItemVisible(this.name_UILabel, true);
        }
    }

    public void PlayLoseAnimation(TourRoomCtr tourRoomCtr)
    {
        // Kept so that the completion callback, bound once when the sequence is built, reports to
        // the latest caller.
        this.tourRoomCtr = tourRoomCtr;
        Util3D.SetItemVisible(out_UISprite, true);
        // Set to double size before each play, so the tween shrinks the frame from 2x to 1x over
        // one second with a sine ease-in.
        frame_UISprite.transform.localScale = Vector3.one * 2;
        if (loseSequence == null)
        {
            loseSequence = DOTween.Sequence();
            loseSequence.Append(frame_UISprite.transform.DOScale(Vector3.one, 1.0f)
                .SetEase(Ease.InSine))
                .SetLoops(1)
                .SetAutoKill(false)
                .OnComplete(OnLoseComplete);
        }
        else
        {
            loseSequence.Restart();
        }
    }

    private void OnLoseComplete()
    {
        tourRoomCtr.OnLoseAnimationComplete();
    }

    public void PlayWinAnimation(TourRoomCtr tourRoomCtr)
    {
        this.tourRoomCtr = tourRoomCtr;
        // Unlike the lose animation, this shows the frame rather than the out marker.
        Util3D.SetItemVisible(this.frame_UISprite, true);
        frame_UISprite.transform.localScale = Vector3.one * 2;
        if (winSequence == null)
        {
            winSequence = DOTween.Sequence();
            winSequence.Append(frame_UISprite.transform.DOScale(Vector3.one, 1.0f)
                .SetEase(Ease.InSine))
                .SetLoops(1)
                .SetAutoKill(false)
                .OnComplete(OnWinComplete);
        }
        else
        {
            winSequence.Restart();
        }
    }
    private void OnWinComplete()
    {
        tourRoomCtr.OnWinAnimationComplete();
    }
}
