/*
 * Settings dialog that toggles music, sound and notifications and links or unlinks Facebook.
 * ShowIn plays a pop-in animation and fills the toggles from GameData.settingData and the Facebook
 * link state. Each toggle handler flips a flag and redraws the dialog. The show and hide DOTween
 * sequences are built on first use, kept with SetAutoKill(false) and replayed with Restart.
 * Tutorial and Facebook actions are deferred: the handler closes the dialog and stores the action
 * in callBack_HideOver, which HideOver runs once.
 */
using UnityEngine;
using DG.Tweening;

/*
 * 设置
 */
public class SettingDlgCtr : DoTweenAnimationPanel
{

    public GameObject creditsContent;
    public GameObject commonContent;
    public GameObject content;

    public UISprite music_UISprite;
    public UISprite sound_UISprite;
    public UISprite notif_UISprite;
    public UISprite facebook_UISprite;

    public UIButton facebook_Btn;

    public UILabel fb_Dsp_Title_UILabel;
    public UILabel fb_Dsp_Content_UILabel;
    string facebookId = "YOUR_FACEBOOK_APP_ID";
    string facebookToken = "YOUR_FACEBOOK_ACCESS_TOKEN";

    public override bool IOnBackHide()
    {
        HideOut(0.5f);

        return true;
    }
    void Awake()
    {
    }
    public void ShowIn(float duration)
    {
        // Reset every time so the pop-in always starts from half size.
        content.transform.localScale = Vector3.one * 0.5f;
        if (m_ShowInSequence == null)
        {
            m_ShowInSequence = DOTween.Sequence();
            // The fade-in runs together with a 0.2 s grow to 1.1, followed by a 0.2 s settle to 1.
            // duration is read only when the sequence is first built.
            m_ShowInSequence.Append(FadeIn(duration))
                .Join(content.transform.DOScale(1.1f, 0.2f))
                .Append(content.transform.DOScale(1f, 0.2f))
                .SetAutoKill(false).OnComplete(ShowOver);
        }
        else
        {
            m_ShowInSequence.Restart();
        }

        Util3D.SetItemVisible(this, true);

        UpdateUI();

        m_IsVisible = true;
    }
    public void HideOut(float duration)
    {
        if (m_HideOutSequence == null)
        {
            m_HideOutSequence = DOTween.Sequence();
            
            // A 0.2 s swell to 1.1, then a 0.5 s shrink to 0.4 while the panel fades out.
            m_HideOutSequence.Append(content.transform.DOScale(1.1f, 0.2f))
                .Append(content.transform.DOScale(0.4f, 0.5f))
                .Join(FadeOut(duration))
                .SetAutoKill(false)
                .OnComplete(HideOver);
        }
        else
        {
            m_HideOutSequence.Restart();
        }
    }
    public override void HideOver()
    {
        Util3D.SetItemVisible(this, false);
        m_IsVisible = false;

        if (callBack_HideOver != null)
        {
            // Invoked and then cleared, so a stored action runs once per hide.
            callBack_HideOver();
            callBack_HideOver = null;
        }
    }

    public void OnClose()
    {
        OnBack();
        AudioManager.PlaySound_Btn();
    }
    public void OnBack()
    {
        GameMgr.Instance().M_CurSceneCtr.OnBack();
    }
    public void  UpdateUI_BtnState()
    {
        // The Facebook button is disabled while playing offline.
        bool enabled = !GameData.Instance().netData.playOnOffline;
        facebook_Btn.isEnabled = enabled;
    }
    public void UpdateUI()
    {
        // Always reopens on the common page, with credits closed.
        Util3D.SetItemVisible(creditsContent,false);
        Util3D.SetItemVisible(commonContent,true);

        SettingData settingData = GameData.Instance().settingData;
        music_UISprite.spriteName = (settingData.musicOn ? SpriteName.ON_BTN : SpriteName.OFF_BTN);
        sound_UISprite.spriteName = (settingData.soundOn ? SpriteName.ON_BTN : SpriteName.OFF_BTN);
        notif_UISprite.spriteName = (settingData.notificationOn ? SpriteName.ON_BTN : SpriteName.OFF_BTN);

        bool linked = GameData.Instance().playerData.other_data.linkFacebookState;
        
        Debug.Log(" linked=" + linked);
        facebook_UISprite.spriteName = (linked ? SpriteName.FACEBOOK_CONNECTED : SpriteName.FACEBOOK_DISCONNECTED);
        fb_Dsp_Title_UILabel.text = "Connect your account";
        fb_Dsp_Content_UILabel.text = "Connect to play with your friends and safeguard your progress.";
        UpdateUI_BtnState();
    }
    public void UpdateUI_Out()
    {
        // Redraws only while visible, leaving a hidden panel untouched.
        if (m_IsVisible)
        {
            UpdateUI();
        }
    }


    private void StartTutorial()
    {
        UIMgr2D.Instance().menuPanelCtr.OnTutorialStart();
    }
    //关闭credits
    public void CloseCredit()
    {
        Util3D.SetItemVisible(creditsContent, false);
        Util3D.SetItemVisible(commonContent, true);
    }
    //点击Credits
    public void OnCreadit()
    {
        Util3D.SetItemVisible(creditsContent,true);
        Util3D.SetItemVisible(commonContent, false);
    }
    //点击教学
    public void OnTutorial()
    {
        OnClose();
        // Assigned after OnClose, so it runs on the next HideOver.
        callBack_HideOver = new Callback(StartTutorial);
    }
    //点击音乐
    public void OnMusic()
    {
        GameData.Instance().settingData.musicOn = !GameData.Instance().settingData.musicOn;

        // Music starts or pauses at once to match the new flag, while the sound flag below is only
        // stored.
        if (GameData.Instance().settingData.musicOn)
        {
            MenuSceneMusicManager.Instance().PlayMusic();
        }
        else
        {
            MenuSceneMusicManager.Instance().PauseMusic();
        }
        UpdateUI();
    }
    //点击音效
    public void OnSound()
    {
        GameData.Instance().settingData.soundOn = !GameData.Instance().settingData.soundOn;
        UpdateUI();
    }

    //点击通知
    public void OnNotification()
    {
        GameData.Instance().settingData.notificationOn = !GameData.Instance().settingData.notificationOn;
        UpdateUI();

        // Turning notifications off cancels every scheduled one; turning them on schedules nothing
        // here.
        if (!GameData.Instance().settingData.notificationOn)
        {
            Platform.cancleAllNotification();
        }
    }
    //点击Facebook
    public void OnFacebook()
    {
        // If the check fails, the dialog stays open and nothing is queued.
        if (!GameMgr.Instance().CheckFacebookVersion())
        {
            return;
        }

        OnClose();

        callBack_HideOver = new Callback(HandleFacebook);
    }

    void HandleFacebook()
    {
        // Read when the hide finishes, so the link state at that moment decides between unlink and
        // link.
        bool linked = GameData.Instance().playerData.other_data.linkFacebookState;

        if (linked)
        {
            FacebookUnlink();
        }
        else
        {
            FacebookLink();
        }
    }

    void FacebookLink()
    {
        Platform.FacebookLink();
    }
    void FacebookUnlink()
    {
        Platform.FacebookUnlink();
    }
}
