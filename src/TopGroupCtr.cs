/*
 * Drives the menu's top bar: player name, level and progress, coin and gem counts, icon, a
 * limited-time countdown, a free-coin countdown and several shop and reward buttons. All values
 * come from GameData singletons. IsEnable is false while netData.playOnOffline is set, and then
 * the buttons are disabled and several sprites are tinted black. Two one-second SimpleTimers,
 * created once in Init, refresh the two countdowns from Update. Show and UpdateUI_Out redraw the
 * bar, and UpdateUI_Out also refreshes button states but only while the bar is visible.
 */
using UnityEngine;
using System;

public class TopGroupCtr : DoTweenAnimationPanel
{
    #region Inner
    public UILabel name_UILabel;
    public UILabel lv_UILabel;
    public UISlider lv_Progress_UISlider;
    public UISprite icon_UISprite;
    public UISprite lv_Progree_UISprite;
    public UILabel coin_UILabel;
    public UILabel gem_UILabel;

    public UILabel limitedTimeLeft_UILable;//有效时间
    public GameObject notificationObj;

    public UIButton freeCoin_UIBtn;
    public UILabel freeCoinLeftTime_UILabel;

    public UIButton facebook_UIBtn;//link facebook

    public UIButton box_UIBtn;//打开宝箱

    private SimpleTimer limitedTime_Timer;
    private SimpleTimer freeCoin_Timer;

    public ConnectBtn connectBtn;

    public UIButton roleBtn;
    public UIButton LimitedTimeBtn;

    public UIButton coinBtn;
    public UIButton gemBtn;

    public UISprite coin_UISprite;
    public UISprite gem_UISprite;
    public UISprite box_UISprite;
    public UISprite boxTip_UISprite;
    public UISprite freeCoinTip_UISprite;

    private bool init = false;

    /// <summary>
    /// Level label tint used while enabled; it switches to black when disabled.
    /// </summary>
    private Color lv_Label_Color = new Color(1, 0.85098f, 0, 1);
    #endregion

    public void UpdateUI_BtnState()
    {
        bool enable = IsEnable;

        roleBtn.isEnabled = enable;

        lv_UILabel.color = enable ? lv_Label_Color : Color.black;
        icon_UISprite.color = enable ? Color.white : Color.black;
        lv_Progree_UISprite.color = enable ? Color.white : Color.black;


        LimitedTimeBtn.isEnabled = enable;
        coinBtn.isEnabled = enable;

        coin_UISprite.color = enable ? Color.white : Color.black;
        gemBtn.isEnabled = enable;
        gem_UISprite.color = enable ? Color.white : Color.black;

        // The free-coin button follows its own rule, so it can stay disabled even when every other
        // button is enabled.
        freeCoin_UIBtn.isEnabled = IsFreeCoinEnable();

        facebook_UIBtn.isEnabled = enable;

        box_UIBtn.isEnabled = enable;
        box_UISprite.color = enable ? Color.white : Color.black;

        connectBtn.UpdateUI();
    }

    public bool IsEnable
    {
        get
        {
            return !GameData.Instance().netData.playOnOffline;
        }
    }

    public void UpdateUI_Tip()
    {
        // A tip badge shows only when its button object is active, its condition holds and the bar
        // is enabled; for example, a claimable free coin while the free-coin button object is
        // inactive shows no badge.
        bool freeCoin_Tip = IsFreeCoinEnable() && freeCoin_UIBtn.gameObject.active ;
        Util3D.SetItemVisible(freeCoinTip_UISprite, freeCoin_Tip && IsEnable);

        bool box_Tip = GameData.Instance().assetData.HasOwnBox();
        bool boxHanderGameObjActive = box_Tip && box_UIBtn.gameObject.active ;
        Util3D.SetItemVisible(boxTip_UISprite, boxHanderGameObjActive && IsEnable);
    }

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        // The null checks stop a second Init call, from Update, from replacing timers that are
        // already running.
        if (limitedTime_Timer == null)
        {
            limitedTime_Timer = new SimpleTimer(1f);
            limitedTime_Timer.Delegate_OnTime = UpateUI_LimitedTimeLeft;
            limitedTime_Timer.Restart(true);
        }
        if (freeCoin_Timer == null)
        {
            freeCoin_Timer = new SimpleTimer(1f);
            freeCoin_Timer.Delegate_OnTime = Update_FreeCoinTimeLeft;
            freeCoin_Timer.Restart(true);
        }
        init = true;
    }

    void Update()
    {
        // Makes sure the timers exist before Update drives them.
        if (!init)
        {
            Init();
        }
        limitedTime_Timer.Update();
        freeCoin_Timer.Update();
    }
    public void UpateUI_LimitedTimeLeft()
    {
        if (limitedTimeLeft_UILable == null) { return; }
        // Skipped while the label is hidden, so the timer keeps firing without doing any work.
        if (!limitedTimeLeft_UILable.isVisible) { return; }
        SettingData settingData = GameData.Instance().settingData;
        int progress = settingData.limitedTimeProgress;
        // Progress values -1 and 3 leave the label text unchanged.
        if (progress == -1 || progress == 3)
        {
            return;
        }
        else
        {
            // Writes the current server time back into settingData as a side effect before
            // computing the remaining time.
            settingData.limitedTime_curTime = TimeUtil.CurrentTimeMills_Server();
            long leftTime = settingData.limitedTime_EndTime - settingData.limitedTime_curTime;
            // Integer division truncates: 65,999 ms left shows as 65 seconds.
            limitedTimeLeft_UILable.text = TimeUtil.GetTimeString_hms(leftTime / 1000);
        }
    }
    public void Update_FreeCoinTimeLeft()
    {
        if (!TimeUtil.isServerTimeValid) { return; }
        long endTime = GameData.Instance().playerData.other_data.free_coin_end_time;
        long leftTime = endTime - TimeUtil.CurrentTimeMills_Server();
        // The remaining time is clamped to between zero and one hour before converting to seconds,
        // so 5,000,000 ms shows as 3,600 s and an end time already passed shows 0.
        freeCoinLeftTime_UILabel.text = TimeUtil.GetTimeString_ms(Mathf.Clamp(leftTime, 0, 3600000) / 1000);
        if (leftTime <= 0)
        {
            freeCoin_UIBtn.isEnabled = true && IsEnable;
            // Once expired, the countdown label is hidden; UpdateUI_FreeCoins shows it again
            // before its next refresh.
            Util3D.SetItemVisible(freeCoinLeftTime_UILabel, false);
        }
        else
        {
            freeCoin_UIBtn.isEnabled = false;
        }
    }

    private bool IsFreeCoinEnable()
    {
        long endTime = GameData.Instance().playerData.other_data.free_coin_end_time;
        long leftTime = endTime - TimeUtil.CurrentTimeMills_Server();

        // Enabled only when server time is valid, the end time has passed and offline play is off;
        // with invalid server time leftTime is still computed but ignored.
        return TimeUtil.isServerTimeValid && leftTime <= 0 && IsEnable;
    }

    public void UpdateUI_LimtedTime()
    {
        bool visiable = GameMgr.Instance().M_MenuSceneCtr.CheckShowLimtedTime();
        if (!visiable)
        {
            // Toggles the label's parent so the whole limited-time group appears or disappears.
            Util3D.SetItemVisible(limitedTimeLeft_UILable.parent, false);
        }
        else
        {
            Util3D.SetItemVisible(limitedTimeLeft_UILable.parent, true);
            UpateUI_LimitedTimeLeft();
        }
    }
    public void UpdateUI_FreeCoins()
    {
        if (TimeUtil.isServerTimeValid)
        {
            Util3D.SetItemVisible(freeCoinLeftTime_UILabel, true);
            Update_FreeCoinTimeLeft();
        }
        else
        {
            // Without valid server time, the button is disabled and no countdown is shown.
            freeCoin_UIBtn.isEnabled = false;
            Util3D.SetItemVisible(freeCoinLeftTime_UILabel, false);
        }
    }

    #region Callback
    public void OnShowPlayerInf()
    {
        UIMgr2D.Instance().menuPanelCtr.PlayerInfShow(GameData.Instance().poolData.selfData);
        AudioManager.PlaySound_Btn();
    }

    public void OnShowGem()
    {
        UIMgr2D.Instance().dlgPanelCtr.ShowGemDlg();
        AudioManager.PlaySound_Btn();

        // The charge source is set to direct before the show event is recorded.
        Flurry.CUR_CHARGESOURCE = Flurry.CHARGESOURCE_DIRECT;
        Flurry.Statis_ChargeSource(Flurry.SHOW);
    }
    public void OnShowCoin()
    {
        UIMgr2D.Instance().dlgPanelCtr.ShowCoinDlg();
        AudioManager.PlaySound_Btn();

        Flurry.CUR_CHARGESOURCE = Flurry.CHARGESOURCE_DIRECT;
        Flurry.Statis_ChargeSource(Flurry.SHOW);
    }
    #endregion


    #region Ctr Action
    public void Show()
    {
        // Unlike UpdateUI_Out, this leaves button enabled states untouched and always hides the
        // notification object.
        Util3D.SetItemVisible(this, true);
        UpdateUI_Role();
        UpdateUI_LimtedTime();
        UpdateUI_FreeCoins();
        UpdateUI_Facebook();
        UpdateUI_Tip();

        Util3D.SetItemVisible(notificationObj, false);
        m_IsVisible = true;
    }
    public void Hide()
    {
        Util3D.SetItemVisible(this, false);
        m_IsVisible = false;
    }


    public void UpdateUI_Out()
    {
        // Does nothing while hidden, so callers may invoke it at any time.
        if (!m_IsVisible) { return; }
        UpdateUI_LimtedTime();
        UpdateUI_FreeCoins();
        UpdateUI_Facebook();
        UpdateUI_Role();
        UpdateUI_BtnState();
        UpdateUI_Tip();
    }

    private void UpdateUI_Facebook()
    {
        bool linkFacebookRewarded = GameData.Instance().playerData.other_data.linkFacebookRewarded;
        // The Facebook link button is hidden once its reward has been claimed.
        Util3D.SetItemVisible(facebook_UIBtn, !linkFacebookRewarded);
    }

    public void UpdateUI_Role()
    {
        PlayerData pd = GameData.Instance().playerData;

        name_UILabel.text = pd.name;
        lv_UILabel.text = pd.lv + "";
        lv_Progress_UISlider.value = (float)pd.lv_progress;
        coin_UILabel.text = pd.coin + "";
        gem_UILabel.text = pd.gem + "";

        //icon		
        SpriteName.UpdateUISpriteName(14, pd.icon_id, icon_UISprite);
    }

    public void ShowConnetBtn()
    {
        // Making the connect button visible is paired with a refresh; the other connect methods
        // only refresh it.
        Util3D.SetItemVisible(connectBtn, true);
        connectBtn.UpdateUI();
    }

    public void HideConnectBnt()
    {
        Util3D.SetItemVisible(connectBtn, false);
    }

    public void UpdateConnectBtnState()
    {
        connectBtn.UpdateUI();
    }

    public void OnConnect()
    {
        connectBtn.UpdateUI();
    }
    #endregion
}
