/*
 * Handles one card in the main-menu scroll strip. Its id, from ScrollItem, is matched against the
 * constants below to choose which menu panel action OnDone runs. Presses toggle a highlight sprite
 * and, like drags, are passed on to mainGroupDragCtr. isEnable, which UpdateUI_BtnState sets
 * whenever Init or _Reset runs, gates clicks and presses but not drags.
 */
using UnityEngine;
using DG.Tweening;

public class MainGroupBtn : ScrollItem
{

    public const int EightBall1V1 = 0;
    public const int EIGHTBALL_TOUR = 1;
    public const int NINEBALL1V1 = 2;
    public const int MOREGAME = 3;

    public const int VSOFFLINE_8BALL=4;
    public const int VSOFFLINE_9BALL=5;

    public MainGroupDragCtr mainGroupDragCtr;
    public UISprite bg_UISprite;
    public UISprite logo_UISprite;
    public UISprite name_UISprite;
    public UISprite light_UISprite;
    public UIButton btn;
    public UISprite dsp_UISprite;

    private bool isEnable = false;


    void Start()
    {

    }

    void Update()
    {

    }

    public void OnDone()
    {
        // A disabled card does nothing on click, not even the button sound, while an id outside
        // the cases still plays the sound.
        if (!isEnable)
        {
            return;
        }

        MenuPanelCtr menuPanelCtr = UIMgr2D.Instance().menuPanelCtr;
        switch (id)
        {
            case EightBall1V1:
                menuPanelCtr.On8Ball_1v1Mode();
                break;
            case MOREGAME:
                menuPanelCtr.OnMoreGame();
                break;
            case EIGHTBALL_TOUR:
                menuPanelCtr.On8Ball_TourMode();
                break;
            case NINEBALL1V1:
                menuPanelCtr.On9Ball_1v1Mode();
                break;
            case VSOFFLINE_8BALL:
                menuPanelCtr.OnPlayeMode_Offline_8Ball();
                break;
            case VSOFFLINE_9BALL:
                menuPanelCtr.OnPlayMode_Offline_9Ball();
                break;
            default:
                break;
        }

        AudioManager.PlaySound_Btn();
    }

    public void OnPress(bool state)
    {
        if (!isEnable)
        {
            return;
        }

        if (state)
        {
            TouchDown();
        }
        else
        {
            TouchUp();
        }
    }

    /// <summary>
    /// This is not gated by isEnable, so disabled cards can still be dragged to scroll the strip.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        mainGroupDragCtr.OnDrag(delta);
    }

    private void TouchDown()
    {
        Util3D.SetItemVisible(light_UISprite, true);
        mainGroupDragCtr.OnTouchDown();
    }

    private void TouchUp()
    {
        Util3D.SetItemVisible(light_UISprite, false);
        mainGroupDragCtr.OnTouchUp();
    }

    /// <summary>
    /// Re-running Init clears the highlight and reads the online/offline flag again to set the
    /// enabled state.
    /// </summary>
    public override void _Reset()
    {
        Init();
    }


    public override void Init()
    {
        Util3D.SetItemVisible(light_UISprite, false);
        UpdateUI_BtnState();
    }

    public void UpdateUI_BtnState()
    {
        // The two offline modes are always enabled, and their button and tint are left untouched.
        // Every other card is enabled only when playOnOffline is false, and it turns black when
        // disabled.
        if (id == VSOFFLINE_8BALL || id == VSOFFLINE_9BALL)
        {
            isEnable = true;
        }
        else
        {

            bool isEnable = !GameData.Instance().netData.playOnOffline;
            this.isEnable = isEnable;
            btn.isEnabled = isEnable;
            bg_UISprite.color = isEnable ? Color.white : Color.black;
            logo_UISprite.color = isEnable ? Color.white : Color.black;
           
            name_UISprite.color = isEnable ? Color.white : Color.black;
            // dsp_UISprite is optional and is tinted only when assigned.
            if (dsp_UISprite!= null)
            {
                dsp_UISprite.color = isEnable ? Color.white : Color.black;
            }
        }
    }              
}
