/*
 * Runs a modal dialog that shows a spinner and a title while a server request is pending, then
 * turns the server's response into a success icon, a failure message or a hand-off to another
 * dialog. ShowIn sets the texts through Enter and hides the result widgets; an OnResponse_ handler
 * later fills the labels, shows the OK button and hides the loading icon. Follow-up dialogs are
 * chained by storing a method in callBack_HideOver, which HideOver runs once after the fade-out,
 * so the data they need is kept in private fields until then. Most handlers ignore a response
 * unless the dialog is currently visible.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using com.zenradex.proto;

public class OperationResponseDlgCtr : DoTweenAnimationPanel {

    public UIWidget content_Widget;
    public GameObject loadingIcon;

    public OperaitonDlgContentCtr contentCtr;

    public UILabel title_UILabel;
    public UILabel operation_UILabel;
    public UILabel result_UILabel;

    public UISprite itemIcon_UISprite;
    public UILabel itemNum_UILabel;

    public GameObject resultContent;

    public GameObject okBtn;

    /// <summary>
    /// Enter reads this for the CueCharge title, so SetChargeType has to be called before ShowIn;
    /// it holds a CCCueChargeRequest operate type and starts at 0.
    /// </summary>
    private int chargeType;

    /// <summary>
    /// Coin amount from a table purchase, kept here because ShowBuyTableAddCoin runs later from
    /// HideOver and takes no arguments.
    /// </summary>
    private int buyTableAddCoin;

    /// <summary>
    /// Box id and fragment id from an open-box response, read by ShowBoxAnimation and ShowCueDlg
    /// only after the dialog has faded out.
    /// </summary>
    private int boxAnimationId;
    private int fragmentId;

    /// <summary>
    /// Result of the last open-box response; ShowBoxAnimation reads it to pick the dialog that
    /// follows the animation. insteadItem is assigned only on SHOP_NONE_ITEM.
    /// </summary>
    private int openBoxResult;
    private CCItem insteadItem;

    // Other:
    public UIAtlas menuAtlas;
    public UIAtlas itemsAltas;

    /// <summary>
    /// Back navigation fades this panel out over half a second and returns true to the caller.
    /// </summary>
    public override bool IOnBackHide() {
       HideOut(0.5f);
       return true;
    }

    /// <summary>
    /// The first call builds a fade-in sequence with auto-kill off, so later calls can restart it
    /// instead of building a new one, and it starts the content controller's tween as well. Later
    /// calls restart contentCtr.M_ShowInSequence, which relies on the first call having created it.
    /// </summary>
    public void ShowIn(float duration, int type) {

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

        // Enter resets the title and in-progress text and hides any result left from the previous
        // operation.
        Enter(type);

        // The response handlers check this flag, so a response that arrives before ShowIn is
        // dropped unless OnResponse_BuyItem is forced.
        m_IsVisible = true;

        SoundManager.Instance().PlaySound2D((int)SoundMgr.SoundName.SOUND_GET, 1);
    }

    /// <summary>
    /// The first hide creates this panel's fade and the content's hide tween; later calls restart
    /// both.
    /// </summary>
    public void HideOut(float duration) {
        // HideOver is attached as OnComplete, so any queued follow-up dialog only opens once the
        // fade has finished.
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

    /// <summary>
    /// Clears the visibility flag so that late responses are ignored. It then runs the pending
    /// follow-up and nulls it, so a later hide does not show the same dialog again.
    /// </summary>
    public override void HideOver() {
        M_Showing = false;
        this.SetItemVisible(false);
        m_IsVisible = false;

        if (callBack_HideOver != null) {
            callBack_HideOver();
            callBack_HideOver = null;
        }
    }

    /// <summary>
    /// Closes through the current scene controller's OnBack rather than hiding the panel directly.
    /// Handlers that hand off to another dialog use OnDone, which takes the same path.
    /// </summary>
    public void OnClose() {
        GameMgr.Instance().M_CurSceneCtr.OnBack();
    }

    public void OnDone() {
        OnClose();
    }

    /// <summary>
    /// Skips the fade: removes the panel through the scene controller and calls HideOver at once,
    /// so a queued follow-up fires immediately.
    /// </summary>
    public void CloseImmediatly() {
        GameMgr.Instance().M_CurSceneCtr.RemovePanel();
        HideOver();
    }

    /// <summary>
    /// Calls HideOver without touching the scene controller or any tween.
    /// </summary>
    public void CloseI() {
        HideOver();
    }

    /// <summary>
    /// Sets the title and waiting text for the operation type; a type not listed keeps the previous
    /// texts. Every path then hides the result label, icon block, OK button and count label, so no
    /// earlier result shows while the request is pending.
    /// </summary>
    private void Enter(int operationType) {
        switch (operationType) {
            case (int)OperationTypeTag.BuyTag:
                title_UILabel.text = "BUY ITEM";
                operation_UILabel.text = "Purchasing...";                
                break;
            case (int)OperationTypeTag.OpenSmallBoxTag:
                title_UILabel.text = "OPEN OBX";
                operation_UILabel.text = "Openning Box...";                
                break;
            case (int)OperationTypeTag.ComposeCueTag:
                title_UILabel.text = "GET CUE";
                operation_UILabel.text = "Getting Cue...";                
                break;
            case (int)OperationTypeTag.GetTaskRewardTag:
                title_UILabel.text = "REWARD";
                operation_UILabel.text = "Getting Reward...";
                break;
            case (int)OperationTypeTag.SpinTag:
                title_UILabel.text = "SPIN";
                operation_UILabel.text = "Spinning ...";
                break;
            case (int)OperationTypeTag.GetRewardTag:
                title_UILabel.text = "REWARD";
                operation_UILabel.text = "Getting Reward...";
                break;
            case (int)OperationTypeTag.FacebookLinkTag:
                title_UILabel.text = "FACEBOOK LINK";
                operation_UILabel.text = "Facebook linking ...";
                break;
            case (int)OperationTypeTag.FacebookUnLinkTag:
                title_UILabel.text = "FACEBOOK UNLINK";
                operation_UILabel.text = "Facebook unlink ...";
                break;
            case (int)OperationTypeTag.CueCharge:
                title_UILabel.text = "CUE CHARGE";
                // Uses whatever chargeType was last stored through SetChargeType.
                operation_UILabel.text = GetCueChargeOperationTitleDsp(chargeType);
                break;
        }

        this.SetItemVisible( result_UILabel, false );
        this.SetItemVisible(resultContent, false);
        this.SetItemVisible( okBtn,         false );
        this.SetItemVisible( itemNum_UILabel, false );
    }

    public void SetChargeType(int type) {
        chargeType = type;
    }

    /// <summary>
    /// Maps a cue charge operate type to the waiting text. Any other value returns null, and the
    /// label receives that null.
    /// </summary>
    private string GetCueChargeOperationTitleDsp(int type) {

        switch (type) {
            case (int)CCCueChargeRequest.Types.OPERATE_TYPE.CHARGE:
                return "Cue Charging...";
            case (int)CCCueChargeRequest.Types.OPERATE_TYPE.OPEN:
                return "Open Cue Auto Charge...";
            case (int)CCCueChargeRequest.Types.OPERATE_TYPE.CLOSE:
                return "Cue Charging...";
        }

        return null;
    }

    /// <summary>
    /// showForce lets a purchase response open the dialog itself. If the dialog is hidden and the
    /// call is not forced, the response is ignored. If it is hidden and forced, the dialog manager
    /// is asked to show it with BuyTag first. On OK the item icon is filled and the item's data
    /// type decides the follow-up; each failure code writes a message. The OK button is shown and
    /// the spinner hidden for every result that passes the first check.
    /// </summary>
    public void OnResponse_BuyItem(CCBuyItemResponse response, bool showForce) {
        if (!m_IsVisible && !showForce) {
            return;
        }

        if (!m_IsVisible) {
            UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg((int)OperationTypeTag.BuyTag);
        }

        switch (response.Result) {
            case (int)CCBuyItemResponse.Types.RESULT.OK:
                operation_UILabel.text = "Purchase Successfully!";

                UpdateIcon(response.Id, response.Type, response.Num);

                // A box purchase queues the buy-box dialog to open after this dialog's fade-out.
                if(response.Type == (int)DataType.BoxSTag) {
                    callBack_HideOver = ShowBuyBoxDlg;
                }
                else if (response.Type == (int)DataType.TableTag) {  //购买球台
                    // A table purchase's Num is its coin bonus. It is stored so that
                    // ShowBuyTableAddCoin can show it as money once the dialog has hidden.
                    buyTableAddCoin = response.Num;
                    callBack_HideOver = ShowBuyTableAddCoin;

                    SoundManager.Instance().PlaySound2D((int)SoundMgr.SoundName.SOUND_TB_ARRIVE, 1);
                }
                else if(response.Type == (int)DataType.PacksTag) {  //购买积分卡包
                    // A pack closes the dialog straight away and shows the pack's rewards
                    // directly. Its index is the response id minus 12, so an id of 13 reads pack
                    // 1, and the same index is passed to DealMgr.
                    OnDone();

                    int index = response.Id - 12;
                    ShowPacks(index);
                    DealMgr.Instance().BuyLimitedTimeCompleted(index);
                }
                else if(response.Type ==  (int)DataType.ArenaTag) {
                }
                else {
                    SoundManager.Instance().PlaySound2D((int)SoundMgr.SoundName.SOUND_TB_ARRIVE, 1);
                }

                break;
            case (int)CCBuyItemResponse.Types.RESULT.MONEY_NOT_ENOUGH:
                operation_UILabel.text = "Purchase Falied!";
                result_UILabel.text = "Need more chips!";

                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCBuyItemResponse.Types.RESULT.GOLDBAR_NOT_ENOUGH:
                operation_UILabel.text = "Purchase Falied!";
                result_UILabel.text = "Need more gold bars";

                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCBuyItemResponse.Types.RESULT.REQUEST_NOT_VALID:
                operation_UILabel.text = "Purchase Falied!";
                result_UILabel.text = "Request is invalid.";

                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCBuyItemResponse.Types.RESULT.ALREADY_HAVE:
                operation_UILabel.text = "Purchase Falied!";
                result_UILabel.text = "Item has owned.";

                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCBuyItemResponse.Types.RESULT.LEVEL_DEFICIENCY:

                operation_UILabel.text = "Purchase Falied!";
                result_UILabel.text = "Request is invalid.";

                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCBuyItemResponse.Types.RESULT.SHOP_ITEM_NOT_EXIST:

                operation_UILabel.text = "Purchase Falied!";
                result_UILabel.text = "Request is invalid.";

                this.SetItemVisible( result_UILabel, true );
                break;
        }

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );
    }

    /// <summary>
    /// On OK the dialog closes and the reward goes to the reward dialog with id 0. Listed failures
    /// stay in this dialog with a message, and a result code that is not listed changes no text.
    /// </summary>
    public void OnResponse_GetReward(CCGetTaskRewardResponse response) {
        if (!m_IsVisible) {
            return;
        }

        switch (response.Result) {
            case (int)CCGetTaskRewardResponse.Types.RESULT.OK:
                OnDone();

                ShowRewardDlg(0, response.RewardType, response.RewardNum);
                break;
            case (int)CCGetTaskRewardResponse.Types.RESULT.ALREADY_HAVE:
                operation_UILabel.text = "Get Reward Falied!";
                result_UILabel.text = "Item has owned.";

                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCGetTaskRewardResponse.Types.RESULT.REQUEST_NOT_VALID:
                operation_UILabel.text = "Get Reward Falied!";
                result_UILabel.text = "Request is invalid.";

                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCGetTaskRewardResponse.Types.RESULT.LEVEL_DEFICIENCY:

                operation_UILabel.text = "Get Reward Falied!";
                result_UILabel.text = "Request is invalid.";

                this.SetItemVisible( result_UILabel, true );
                break;
        }

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );
    }

    /// <summary>
    /// Unlike the other handlers, this one has no visibility check and always writes the failure
    /// texts. A timeout gets its own message, and every other error type reads as an invalid
    /// request.
    /// </summary>
    public void OnResponse_SpinError(int errorType) {
        operation_UILabel.text = "Spin Falied!";

        switch (errorType) {
            case (int)SNetErrorType_CC.TIMEOUT:
                result_UILabel.text = "Request failed.";
                break;
            default:
                result_UILabel.text = "Request is invalid.";
                break;
        }

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );

        this.SetItemVisible( result_UILabel, true );
    }

    /// <summary>
    /// Runs from HideOver after an open-box response. It plays the animation for the stored box id
    /// and registers what follows it: the cue dialog on OK, or the substitute reward on
    /// SHOP_NONE_ITEM. For any other result it sets no callback here.
    /// </summary>
    private void ShowBoxAnimation() {
        BoxAnimationCtr boxAnimationCtr = GameMgr.Instance().M_PlaySceneCtr.boxAnimationCtr;

        boxAnimationCtr.PlayBoxAnimation(boxAnimationId);

        if (openBoxResult == (int)CCOpenBoxResponse.Types.RESULT.OK) {
            boxAnimationCtr.callBack_AnimationOver = ShowCueDlg;
        }
        else if (openBoxResult == (int)CCOpenBoxResponse.Types.RESULT.SHOP_NONE_ITEM) {
            boxAnimationCtr.callBack_AnimationOver = ShowOpenBoxInstead;
        }

        SoundManager.Instance().PlaySound2D((int)SoundMgr.SoundName.SOUND_GET_BOX, 1);
    }

    /// <summary>
    /// Converts the fragment id stored on OK into a cue id and opens the cue dialog for that cue.
    /// </summary>
    private void ShowCueDlg() {

        int cueId = FragmentData.GetCueIdByFragmentId(fragmentId);

        UIMgr2D.Instance().dlgPanelCtr.ShowCueDlg(cueId);
    }

    /// <summary>
    /// Reads the item stored on the SHOP_NONE_ITEM path, which is the only place insteadItem is
    /// assigned.
    /// </summary>
    private void ShowOpenBoxInstead() {
        ShowRewardDlg(insteadItem.Id, insteadItem.Type, insteadItem.Num);
    }

    private void ShowBuyBoxDlg() {
        UIMgr2D.Instance().dlgPanelCtr.ShowBuyCueBoxDlg();
    }

    /// <summary>
    /// Shows the stored table coin bonus as a money reward with id 0.
    /// </summary>
    private void ShowBuyTableAddCoin() {
        ShowRewardDlg(0, (int)DataType.MoneyTag, buyTableAddCoin);
    }

    /// <summary>
    /// Builds the reward list from the pack's three slots, adding a slot only when its count is
    /// above zero. For example, a pack with counts 5, 0, 2 yields a two-entry list holding slots 1
    /// and 3.
    /// </summary>
    private void ShowPacks(int index) {
        PackData packData = PackData.GetPackDataById(index);

        List<RewardDlgData> rewardList = new List<RewardDlgData>();

        RewardDlgData rewardDlgData1 = RewardDlgData.Instance().pool.Obtain();
        if ((int)packData.m_Num1 > 0) {
            rewardDlgData1.Update(packData.m_SubId1, (int)packData.m_Type1, (int)packData.m_Num1);
            rewardList.Add(rewardDlgData1);
        }

        RewardDlgData rewardDlgData2 = RewardDlgData.Instance().pool.Obtain();
        if ((int)packData.m_Num2 > 0) {
            rewardDlgData2.Update(packData.m_SubId2, (int)packData.m_Type2, (int)packData.m_Num2);
            rewardList.Add(rewardDlgData2);
        }

        RewardDlgData rewardDlgData3 = RewardDlgData.Instance().pool.Obtain();
        if ((int)packData.m_Num3 > 0) {
            rewardDlgData3.Update(packData.m_SubId3, (int)packData.m_Type3, (int)packData.m_Num3);
            rewardList.Add(rewardDlgData3);
        }

        UIMgr2D.Instance().dlgPanelCtr.rewardDlgCtr.StartShowRewardData(rewardList);
    }

    /// <summary>
    /// The result is saved first because ShowBoxAnimation reads it after the fade-out. OK and
    /// SHOP_NONE_ITEM both store the box id, queue the box animation and close the dialog. OK keeps
    /// the item's id as a fragment id, while SHOP_NONE_ITEM keeps the whole item to give instead.
    /// The other results show a failure message, and UpdateUI_Out runs in every case.
    /// </summary>
    public void OnResponse_OpenBox(CCOpenBoxResponse response) {
        if (!m_IsVisible) {
            return;
        }

        openBoxResult = response.Result;

        switch (response.Result) {
            case (int)CCOpenBoxResponse.Types.RESULT.OK:

                boxAnimationId = response.BoxId;
                fragmentId = response.Item.Id;
                callBack_HideOver = ShowBoxAnimation;

                OnDone();

                break;

            case (int)CCOpenBoxResponse.Types.RESULT.SHOP_NONE_ITEM:

                boxAnimationId = response.BoxId;
                insteadItem = response.Item;
                callBack_HideOver = ShowBoxAnimation;

                OnDone();

                break;
            case (int)CCOpenBoxResponse.Types.RESULT.ITEM_NOT_ENOUGH:

                operation_UILabel.text = "Open Box Falied!";
                result_UILabel.text = "Items are not enough!";

                this.SetItemVisible( result_UILabel, true );
                break;

            case (int)CCOpenBoxResponse.Types.RESULT.REQUEST_NOT_VALID:

                operation_UILabel.text = "Open Box Falied!";
                result_UILabel.text = "Request is invalid.";

                this.SetItemVisible( result_UILabel, true );
                break;
            default:

                operation_UILabel.text = "Open Box Falied!";
                result_UILabel.text = "Request is invalid.";

                this.SetItemVisible( result_UILabel, true );
                break;
        }

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );

        UIMgr2D.Instance().UpdateUI_Out();
    }

    /// <summary>
    /// On OK, shows the new cue's icon with a count of 1, so no count label appears. Any other code
    /// is reported as an invalid request.
    /// </summary>
    public void OnResponse_ComposeCue(CCComposeCueResponse response) {
        if (!m_IsVisible) {
            return;
        }

        switch (response.Result) {
            case (int)CCComposeCueResponse.Types.RESULT.OK:
                operation_UILabel.text = "Get Cue Successfully!";

                UpdateIcon(response.CueId, (int)DataType.CueTag, 1);

                break;
            default:

                operation_UILabel.text = "Get Cue Falied!";

                result_UILabel.text = "Request is invalid.";
                this.SetItemVisible( result_UILabel, true );
                break;
        }

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );

        UIMgr2D.Instance().UpdateUI_Out();
    }

    /// <summary>
    /// Dispatches on the operate type returned in the response. A type not listed updates nothing,
    /// so the spinner and the OK button stay as they were.
    /// </summary>
    public void OnResponse_CueCharge(CCCueChargeResponse res) {
        if (!m_IsVisible) {
            return;
        }

        switch (res.OperateType) {
            case (int)CCCueChargeRequest.Types.OPERATE_TYPE.CHARGE:
                CueCharge_Charge(res);
                break;
            case (int)CCCueChargeRequest.Types.OPERATE_TYPE.OPEN:
                CueCharge_Open(res);
                break;
            case (int)CCCueChargeRequest.Types.OPERATE_TYPE.CLOSE:
                CueCharge_Close(res);
                break;
        }
    }

    /// <summary>
    /// Each cue charge sub-handler writes both labels for success and for failure, then always
    /// shows the result label and the OK button.
    /// </summary>
    private void CueCharge_Charge(CCCueChargeResponse res) {
        switch (res.Result) {
            case (int)CCCueChargeResponse.Types.RESULT.OK:

                operation_UILabel.text = "Cue Charge Successfully!";
                result_UILabel.text = "Cue charge successfully.";
                break;
            default:
                operation_UILabel.text = "Cue Charge Failed!";
                result_UILabel.text = "Request is invalid.";
                break;
        }

        this.SetItemVisible( result_UILabel, true );

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );
    }

    private void CueCharge_Open(CCCueChargeResponse res) {
        switch (res.Result) {
            case (int)CCCueChargeResponse.Types.RESULT.OK:

                operation_UILabel.text = "Open Cue Auto Charge Successfully!";
                result_UILabel.text = "Open cue auto charge successfully.";
                break;
            default:
                operation_UILabel.text = "Open Cue Auto Charge Failed!";
                result_UILabel.text = "Request is invalid.";
                break;
        }

        this.SetItemVisible( result_UILabel, true );

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );
    }

    /// <summary>
    /// Here a failure reads as a timeout rather than an invalid request.
    /// </summary>
    private void CueCharge_Close(CCCueChargeResponse res) {
        switch (res.Result) {
            case (int)CCCueChargeResponse.Types.RESULT.OK:

                operation_UILabel.text = "Close Cue Auto Charge Successfully!";
                result_UILabel.text = "Close cue auto charge successfully.";
                break;
            default:
                operation_UILabel.text = "Close Cue Auto Charge Failed!";
                result_UILabel.text = "Request is time out.";
                break;
        }

        this.SetItemVisible( result_UILabel, true );

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );
    }

    /// <summary>
    /// Every listed result, success included, is reported only through the labels. No icon or
    /// follow-up dialog is used, and UpdateUI_Out is not called.
    /// </summary>
    public void OnResponse_FacebookUnlink(CCFacebookUnlinkResponse res) {
        if (!m_IsVisible) {
            return;
        }

        switch (res.Result) {
            case (int)CCFacebookUnlinkResponse.Types.RESULT.OK:

                operation_UILabel.text = "UnLink Successfully!";
                result_UILabel.text = "UnLink Successfully.";
                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCFacebookUnlinkResponse.Types.RESULT.FBINFO_NOT_EXIST:

                operation_UILabel.text = "UnLink Failed!";
                result_UILabel.text = "User Do Not Link Facebook id .";

                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCFacebookUnlinkResponse.Types.RESULT.UNLINK_NONE:

                operation_UILabel.text = "UnLink Failed!";
                result_UILabel.text = "Facebook Do Not Linked.";

                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCFacebookUnlinkResponse.Types.RESULT.FBID_NOT_MATCH:
                
                operation_UILabel.text = "UnLink Failed!";
                result_UILabel.text = "Facebook id do not match.";

                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCFacebookUnlinkResponse.Types.RESULT.AUTH_FAILED:
                
                operation_UILabel.text = "UnLink Failed!";
                result_UILabel.text = "Facebook authorization failed.";

                this.SetItemVisible( result_UILabel, true );
                break;
        }

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );
    }

    /// <summary>
    /// On OK with IsReward, the result is shown as a gold bar icon with a count of 25 instead of a
    /// text message; without a reward only the text is shown. LINKED_ALREADY is shown under the
    /// success title.
    /// </summary>
    public void OnResponse_FacebookLink(CCFacebookLinkResponse res) {
        if (!m_IsVisible) {
            return;
        }

        switch (res.Result) {
            case (int)CCFacebookLinkResponse.Types.RESULT.OK:
                operation_UILabel.text = "Link Successfully!";
                if (res.IsReward) {
                    UpdateIcon(0, (int)DataType.GoldBarTag, 25);
                }
                else {
                    result_UILabel.text = "Link facebook successfully.";
                    this.SetItemVisible( result_UILabel, true );
                }

                break;
            case (int)CCFacebookLinkResponse.Types.RESULT.LINKED_ALREADY:

                operation_UILabel.text = "Link Successfully!";
                result_UILabel.text = "Already Linked.";
                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCFacebookLinkResponse.Types.RESULT.UPDATE_PLAYER_FAILIED:

                operation_UILabel.text = "Link Failed!";
                result_UILabel.text = "Update Player date failed.";
                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCFacebookLinkResponse.Types.RESULT.AUTH_FAILED:

                operation_UILabel.text = "Link Failed!";
                result_UILabel.text = "Facebook auth failed.";
                this.SetItemVisible( result_UILabel, true );
                break;
            case (int)CCFacebookLinkResponse.Types.RESULT.REQUEST_TOOSMALL:

                operation_UILabel.text = "Link Failed!";
                result_UILabel.text = "Facebook Link Failed.";
                this.SetItemVisible( result_UILabel, true );
                break;
        }

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );

        UIMgr2D.Instance().UpdateUI_Out();
    }

    /// <summary>
    /// On OK, shows the returned item's icon and count; every other code is reported as an invalid
    /// request. OnResponse_GetWeekRankReward follows the same steps for its own response type.
    /// </summary>
    public void OnResponse_GetFreeReward(CCGetRewardResponse res) {
        if (!m_IsVisible) {
            return;
        }

        switch (res.Result) {
            case (int)CCGetRewardResponse.Types.RESULT.OK:

                operation_UILabel.text = "Get Reward Successfully!";

                UpdateIcon(res.Item.Id, res.Item.Type, res.Item.Num);

                break;
            default:

                operation_UILabel.text = "Get Reward Falied!";
                result_UILabel.text = "Request is invalid.";
                this.SetItemVisible( result_UILabel, true );
                break;
        }

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );

        UIMgr2D.Instance().UpdateUI_Out();
    }

    public void OnResponse_GetWeekRankReward(CCGetWeekRankRewardResponse res) {
        if (!m_IsVisible) {
            return;
        }

        switch (res.Result) {
            case (int)CCGetWeekRankRewardResponse.Types.RESULT.OK:

                operation_UILabel.text = "Get Reward Successfully!";

                UpdateIcon(res.Item.Id, res.Item.Type, res.Item.Num);

                break;
            default:

                operation_UILabel.text = "Get Reward Falied!";
                result_UILabel.text = "Request is invalid.";
                this.SetItemVisible( result_UILabel, true );
                break;
        }

        this.SetItemVisible( okBtn,         true );
        this.SetItemVisible( loadingIcon,   false );

        UIMgr2D.Instance().UpdateUI_Out();
    }

    /// <summary>
    /// Wraps one reward in a single-entry list, using a pooled data object, and passes it to the
    /// shared reward dialog. Callers pass id 0 for task rewards and table coin bonuses.
    /// </summary>
    private void ShowRewardDlg(int id, int rewardType, int rewardNum) {
        List<RewardDlgData> rewardList = new List<RewardDlgData>();
        RewardDlgData rewardData = RewardDlgData.Instance().pool.Obtain();
        rewardData.id = id;
        rewardData.type = rewardType;
        rewardData.num = rewardNum;

        rewardList.Add(rewardData);

        UIMgr2D.Instance().dlgPanelCtr.rewardDlgCtr.StartShowRewardData(rewardList);
    }

    /// <summary>
    /// Chooses the sprite call and the size by data type. Money and gold bars use the _B naming
    /// call at the sprite's original size, and cues use the plain call at original size. Boxes,
    /// tables and arena items get fixed pixel sizes, and tables look up their icon id from
    /// TableData instead of using the item id. Assist, player and unlisted types keep the previous
    /// sprite but still reveal the result block.
    /// </summary>
    private void UpdateIcon(int id, int type, int num) {
        switch (type) {
            case (int)DataType.MoneyTag:
                SpriteName.UpdateUISpriteName_B(type, id, itemIcon_UISprite);

                SpriteName.UpdateSpriteOriginalSize(itemIcon_UISprite);

                break;
            case (int)DataType.GoldBarTag:
                SpriteName.UpdateUISpriteName_B(type, id, itemIcon_UISprite);

                SpriteName.UpdateSpriteOriginalSize(itemIcon_UISprite);

                break;
            case (int)DataType.CueTag:

                SpriteName.UpdateUISpriteName(type, id, itemIcon_UISprite);

                SpriteName.UpdateSpriteOriginalSize(itemIcon_UISprite);

                break;
            case (int)DataType.BoxSTag:

                SpriteName.UpdateUISpriteName(type, id, itemIcon_UISprite);

                itemIcon_UISprite.width = 124;
                itemIcon_UISprite.height = 126;

                break;
            case (int)DataType.TableTag:
                int iconId = TableData.GetTableDataById(id).m_IconId;

                SpriteName.UpdateUISpriteName(type, iconId, itemIcon_UISprite);

                itemIcon_UISprite.width = 224;
                itemIcon_UISprite.height = 180;
                break;
            case (int)DataType.AssistTag:
                break;
            case (int)DataType.ArenaTag:

                SpriteName.UpdateUISpriteName(type, id, itemIcon_UISprite);

                itemIcon_UISprite.width = 110;
                itemIcon_UISprite.height = 110;

                break;
            case (int)DataType.PlayerTag:
                break;
        }

        this.SetItemVisible(resultContent, true);

        // The count shows only for more than one item and never for tables, whose num is a coin
        // bonus. For example, 3 cues show "X 3" and 1 cue shows no count.
        if (num > 1 && type != (int)DataType.TableTag) {
            this.SetItemVisible( itemNum_UILabel, true );
            itemNum_UILabel.text = "X " + num;
        } else {
            this.SetItemVisible( itemNum_UILabel, false );
        }

        this.SetItemVisible(loadingIcon, false);

        UIMgr2D.Instance().UpdateUI_Out();
    }
}
