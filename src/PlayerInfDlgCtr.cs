/*
 * Shows a player's info in a dialog. ShowIn stores the player data, draws it, plays the fade and
 * content tweens, and requests fresh data from the network while a spinner replaces the content.
 * Update checks the data's valid flag each frame; once it is set, it redraws and swaps the spinner
 * back for the content.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerInfDlgCtr : PlayerInfGroupCtr
{

    public UIWidget content_Widget;
    public GameObject loadingIcon;

    public PlayerInfDlgContentCtr contentCtr;

    public override bool IOnBackHide() {
        HideOut(0.5f);
        return true;
    }

    void Awake()
    {
        // Connects the 8-ball and 9-ball buttons to their handlers on touch down.
        simpleBtn_8Ball.Callback_TouchDown = On8Ball;
        simpleBtn_9Ball.Callback_TouchDown = On9Ball;
    }

    // 显示界面，播放动画    
    public void ShowIn(float duration, PlayerData data, int type) {
        this.data = data;

        // Draws the passed-in data first, so the dialog has content to show before the network
        // load finishes.
        UpdateUI();

        if (m_ShowInSequence == null) {
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(duration)).SetAutoKill(false).OnComplete(ShowOver);

            contentCtr.ShowIn(duration);
            
        }
        else {
            m_ShowInSequence.Restart(true);
            contentCtr.M_ShowInSequence.Restart(true);
        }

        this.SetItemVisible(true);
        StartLoadData(type, data.name);
    }

    public override void HideOut(float duration) {
        if (m_HideOutSequence == null) {
            m_HideOutSequence = DOTween.Sequence();
            m_HideOutSequence.Append(FadeOut(duration)).SetAutoKill(false).OnComplete(HideOver);

            contentCtr.HideOut(duration);
        }
        else {
            m_HideOutSequence.Restart(true);
            contentCtr.M_HideOutSequence.Restart(true);
        }
    }

    public override void HideOver() {
        M_Showing = false;
        this.SetItemVisible(false);
    }

    /// <summary>
    /// Only the play and menu scenes are handled; in any other scene state, only the button sound
    /// plays.
    /// </summary>
    public override void OnClose() {
        SceneState sceneState = GameState.Instance().M_SceneState;

        // 判断当前cue在的场景，关掉相应场景的SceneCtr
        switch (sceneState) {
            case SceneState.PLAY:
                GameMgr.Instance().M_PlaySceneCtr.OnBack();
                break;
            case SceneState.MENU:
                GameMgr.Instance().M_MenuSceneCtr.OnBack();
                break;
        }

        AudioManager.PlaySound_Btn();
    }

    public void StartLoadData(int type, string name) {
        content_Widget.SetItemVisible(false);
        loadingIcon.SetItemVisible(true);

        // Cleared before the request so that Update waits until the response marks the data valid
        // again.
        data.valid = false;

        NetMgr.Instance().GetPlayerData(data.id, type, name);
    }

    public void OverLoadData() {
        content_Widget.SetItemVisible(true);
        loadingIcon.SetItemVisible(false);

        // Resetting the flag stops Update from redrawing every frame after a single load.
        data.valid = false;
    }

    void Update() {
        if (data == null) {
            return;
        }

        if (data.valid) {
            UpdateUI();
            OverLoadData();
        }
    }

}
