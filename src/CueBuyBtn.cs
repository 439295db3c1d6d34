/*
 * Drives the action button under one cue in the shop. UpdateUI checks whether the cue is owned,
 * buyable or a box cue, and sets which price, state and label widgets show. It also stores a
 * responseState code that OnBtnResponse later dispatches on. Codes 0 to 3 map to use, buy, compose
 * and get-box, and every handler reads the cueData kept by the last visible UpdateUI call.
 */
using UnityEngine;

public class CueBuyBtn : MonoBehaviour
{

    public UILabel price_UILabel;

    public UISprite priceType_UISprite;

    public UISprite useState_UISprite;

    public UISprite getBox_UISprite;

    public UIButton btn_UIButton;

    public UILabel get_UILabel;

    /// <summary>
    /// Kept from the last UpdateUI call made with visible true; the use, buy and compose handlers
    /// act on it.
    /// </summary>
    private CueData cueData;

    /// <summary>
    /// Starts at -1, which matches no branch in OnBtnResponse, so a press before UpdateUI has set a
    /// code does nothing.
    /// </summary>
    private int responseState = -1;


    public void UpdateUI(CueData cueData, bool visible)
    {
        // When not visible the call returns before touching cueData or any widget, so the previous
        // state and code stay in place.
        if (!visible)
        {
            return;
        }
        this.cueData = cueData;


        AssetData assetData = GameData.Instance().assetData;


        bool isSpecialCue = (cueData.m_Type == CueData.TYPE_BOX);

        bool isOwnCue = assetData.IsOwnCue(cueData);

        bool isCanCompose = false;
        if (isSpecialCue)
        {
            isCanCompose = assetData.IsCanCompose(cueData);
        }

        // Box cues have no purchase path here. An unowned one either composes (code 2) when
        // IsCanCompose allows, or opens the box dialog (code 3).
        bool cannotGet = (!isOwnCue && isSpecialCue);

        Util3D.SetItemVisible(price_UILabel, (!isOwnCue && !cannotGet));

        Util3D.SetItemVisible(priceType_UISprite, (!isOwnCue && !cannotGet));

        Util3D.SetItemVisible(getBox_UISprite, (!isCanCompose && cannotGet));

        Util3D.SetItemVisible(useState_UISprite, isOwnCue);

        Util3D.SetItemVisible(get_UILabel, (!isOwnCue && isCanCompose));

        if (isOwnCue)
        {
            bool isUsing = GameData.Instance().playerData.cue_id == cueData.m_Id;
            if (isUsing)
            {
                btn_UIButton.enabled = false;
                useState_UISprite.spriteName = "Using";
                // The width is reset from the atlas sprite so the widget takes the size of the
                // newly chosen image rather than the previous one.
                useState_UISprite.width = useState_UISprite.GetAtlasSprite().width;
            }
            else
            {
                btn_UIButton.enabled = true;
                useState_UISprite.spriteName = "Use";
                responseState = 0;
                useState_UISprite.width = useState_UISprite.GetAtlasSprite().width;
            }
        }
        else
        {
            btn_UIButton.enabled = true;
            int priceType = cueData.m_PriceType;
            if (!cannotGet)
            {
                priceType_UISprite.spriteName = (priceType == 0) ? "Coin" : "GEM";
                price_UILabel.text = cueData.Str_Price;
                responseState = 1;
            }
            else
            {
                responseState = (isCanCompose) ? 2 : 3;

            }

        }
    }

    public void OnBtnResponse()
    {
        if (responseState == 0)
        {
            OnUse();
        }
        else if (responseState == 1)
        {
            OnBuy();
        }
        else if (responseState == 2)
        {
            OnCompose();
        }
        else if (responseState == 3)
        {
            OnGetBox();
        }

    }

    void OnUse()
    {
        GameData.Instance().playerData.cue_id = cueData.m_Id;

        NetMgr.Instance().ChangeCue(cueData.m_Id);

        // Only during play is the cue on the table swapped; in an offline game the local opponent
        // data is refreshed first.
        if (GameState.Instance().M_SceneState == SceneState.PLAY)
        {
            if (!GameData.Instance().poolData.isNetVs)
            {
                GameData.Instance().poolData.UpdateLocalOppoData();
            }

            GameMgr.Instance().M_PlaySceneCtr.poolCtr.ChangeCue();
        }

        AudioManager.PlaySound_Btn();
    }

    void OnBuy()
    {
        if (cueData != null)
        {
            int priceType = cueData.m_PriceType;
            int price = cueData.m_Price;
            int unlockLv = cueData.m_UnlockLv;

            // A level that is too low or a price the player can't afford returns early, so no
            // button sound plays. The unaffordable case first records the cue list as the charge
            // source.
            if (!DealMgr.Instance().IsLvEnough(unlockLv))
            {
                return;
            }

            if (!DealMgr.Instance().CheckCanBuy(priceType, price))
            {
                Flurry.CUR_CHARGESOURCE = Flurry.CHARGESOURCE_CUE;
                Flurry.Statis_ChargeSource(Flurry.SHOW);
                return;
            }

            DealMgr.Instance().BuyCue(cueData);
        }
        AudioManager.PlaySound_Btn();
    }

    void OnGetBox()
    {
        UIMgr2D.Instance().dlgPanelCtr.ShowBuyCueBoxDlg();

        AudioManager.PlaySound_Btn();
    }

    void OnCompose()
    {
        DealMgr.Instance().ComposeCue(cueData);

        AudioManager.PlaySound_Btn();
    }
}
