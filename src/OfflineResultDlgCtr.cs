/*
 * Shows the end-of-round dialog of an offline match with the winner's display name and both
 * scores. Its two buttons close it and either rematch or return to the menu, and the platform
 * feature view is shown while it is open and hidden on either exit.
 */
using UnityEngine;



public class OfflineResultDlgCtr : DoTweenAnimationPanel
{
    public UILabel result_UILabel;

    public UILabel score_UILabel;

    public void Show()
    {
        Util3D.SetItemVisible(this, true);
        // A winId of 0 picks display name index 0, and any other id picks index 1.
        bool isPlayer1Win = GameData.Instance().runningData.winId == 0;
        string nameStr = GameData.Instance().poolData.GetCurPlayerDspName(isPlayer1Win ? 0 : 1);

        result_UILabel.text = "XXX wins this round".Replace("XXX",nameStr);

        RunningData runnData = GameData.Instance().runningData;

        score_UILabel.text = runnData.play1Score + "  -  " + runnData.play2Score;

        m_IsVisible = true;

        Platform.ShowFeatureView();
    }


    public void OnRestart()
    {
        m_IsVisible = false;
        Util3D.SetItemVisible(this, false);

        GameMgr.Instance().M_PlaySceneCtr.RematchGame();

        AudioManager.PlaySound_Btn();

        Platform.HideFeatureView();

    }


    public void OnMenu()
    {
        m_IsVisible = false;
        Util3D.SetItemVisible(this, false);

        GameMgr.Instance().M_MenuSceneCtr.M_EnterShowBasePanel = true;

        GameMgr.Instance().M_PlaySceneCtr.OnBack2Menu();

        AudioManager.PlaySound_Btn();

        Platform.HideFeatureView();
    }
}
