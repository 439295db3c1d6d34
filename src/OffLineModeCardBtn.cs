/*
 * Card button on the offline modes panel. A click sends id 0 to the menu's with-player handler and
 * every other id to the AI handler. Press and release show and hide a highlight sprite.
 */
using UnityEngine;

public class OffLineModeCardBtn : MonoBehaviour
{
    public UISprite light_UISprite;
    public int id;

    public void OnClick()
    {
        if (id == 0)
        {
            UIMgr2D.Instance().menuPanelCtr.OnPlayMode_Offline_WithPlayer();
        }
        else
        {
            UIMgr2D.Instance().menuPanelCtr.OnPlayMode_Offline_WithAI();
        }
    }

    public void OnPress(bool state)
    {
        if (state)
        {
            TouchDown();
        }
        else
        {
            TouchUp();
        }
    }

    private void TouchDown()
    {
        Util3D.SetItemVisible(light_UISprite, true);
    }

    private void TouchUp()
    {
        Util3D.SetItemVisible(light_UISprite, false);
    }

    #region UI
    public void UpdateUI()
    {
        Util3D.SetItemVisible(light_UISprite, false);
    }
    #endregion
}
