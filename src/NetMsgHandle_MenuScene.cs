/*
 * Routes server responses received on the menu scene by api id to handlers that parse the payload
 * and update the shared GameData, GameMgr and UIMgr2D singletons. Accept takes every id, so the
 * switch in HandleMessage is the only filter, and ids with no case are dropped. Handlers that
 * change player data do so before refreshing dialogs, so the refreshed UI shows the new values.
 * Rematch handling also reads match state from GameData and can decline through NetMgr.
 */
using MMNet;
using System;
using UnityEngine;
using com.zenradex.proto;
using com.zenradex.msg.api;

public class NetMsgHandle_MenuScene : INetMessageCallback
{
    public NetMsgHandle_MenuScene()
    {

    }

    #region INetMessageCallback 实现

    /// <summary>
    /// Logs the id and returns true for every value, so this callback is offered every message and
    /// the filtering is left to HandleMessage.
    /// </summary>
    public bool Accept(int api)
    {
        DebuggerUtil.Log("[NetMsgHandle_MenuScreen]: Accept =" + api);
        return true;    //全部接收
    }

    public void HandleMessage(NetMessage responseMsg)
    {
        object response = null;
        // PING has no body to parse and maps to a no-op. Any id not listed reaches default and is
        // ignored without logging.
        switch (responseMsg.api)
        {
            case ClientApiId.PING: response = HandleNone();
                break;
            case ClientApiId.RE_MATCH: response = HandleRematch(responseMsg);
                break;
            case ClientApiId.ACCEPT_CHANGE: response = HandleAcceptChange(responseMsg);
                break;
            case ClientApiId.GET_TASK_REWARD: response = HandleGetTaskReward(responseMsg);
                break;
            case ClientApiId.GET_REWARD: response = HandleGetReward(responseMsg);
                break;
            case ClientApiId.FACEBOOK_LINK: response = HandleFacebookLink(responseMsg);
                break;
            case ClientApiId.FACEBOOK_UNLINK: response = HandleFacebookUnlink(responseMsg);
                break;
            default : break;
        }
    }

    /// <summary>
    /// 通用错误检查
    /// </summary>
    /// <param name="status"></param>
    /// <returns></returns>
    private bool CheckError(CCStatus status)
    {
        // Returns true only when the status equals Var.STATUS_ERROR. Any other status value counts
        // as success, and the error reason is read only for the log.
        if (status.Status == Var.STATUS_ERROR)
        {
            //错误
            string s= status.ErrorReason;
            DebuggerUtil.Log("[NetMsgHandle_MenuScreen]:  check error!" + s);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 空处理
    /// </summary>
    /// <returns></returns>
    private object HandleNone()
    {
        return null;
    }

    /// <summary>
    /// 处理再来一局请求
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleRematch(NetMessage responseMsg)
    {
        Debug.LogError(" ***** handle rematch ****");
        CCReMatchResponse response = CCReMatchResponse.ParseFrom(responseMsg.content);

        CCStatus status = response.Status;
        // The checks run in a fixed order. An error reports a refusal to the result panel.
        // Otherwise, if a match has already succeeded, the request is ignored. Otherwise, if the
        // menu controller cannot take the request, the challenge is declined. Only when all three
        // checks pass is the request shown.
        if (CheckError(status))
        {
            DebuggerUtil.Log("[NetMsgHandle_MenuScreen]:  rematch response error!");
            GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.vsResultGroup1v1Ctr.OnNetResponse_RematchAccpet(false);
            return response;
        }
        else if (GameData.Instance().netData.MatchSuccess)
        {
            DebuggerUtil.LogError("[NetMsgHandle_MenuScreen]:  rematch has started!");
            return response;
        }
        else if (!GameMgr.Instance().M_MenuSceneCtr.CanHandleRematchResponse())
        {
            // The challenge is declined on the player's behalf, because the panel that would show
            // the request has been left.
            NetMgr.Instance().AcceptChallenge(false);
            DebuggerUtil.Log("[NetMsgHandle_MenuScreen]:  rematch has left the rematch panel!");
            return response;
        }
        else
        {
            GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.vsResultGroup1v1Ctr.OnNetResponse_RematchRequest();
            DebuggerUtil.Log("[NetMsgHandle_MenuScreen]:  rematch response Ok!");
        }

        return response;
    }


    /// <summary>
    /// 再来一局请求,拒绝结果
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleAcceptChange(NetMessage responseMsg)
    {
        // Every ACCEPT_CHANGE message is treated as a refusal. The payload is not parsed, and the
        // result panel gets the same call as the error branch of HandleRematch.
        GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.vsResultGroup1v1Ctr.OnNetResponse_RematchAccpet(false);
        return null;
    }


    /// <summary>
    /// 处理领取成就或每日奖励
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleGetTaskReward(NetMessage responseMsg)
    {
        CCGetTaskRewardResponse response = CCGetTaskRewardResponse.ParseFrom(responseMsg.content);

        // Player data changes only on an OK result. The dialog and the menu refresh below run for
        // every result.
        if (response.Result == (int)CCGetTaskRewardResponse.Types.RESULT.OK)
            GameData.Instance().poolData.UpdateSelfData_Base(response.Player);

        UIMgr2D.Instance().dlgPanelCtr.operationResponseDlgCtr.OnResponse_GetReward(response);
        UIMgr2D.Instance().UpdateUI_Menu();

        // A granted claim of type 0 rewards an achievement and one of type 1 a daily task; a
        // refused claim changes neither them nor the player data.
        if (response.Result == (int)CCGetTaskRewardResponse.Types.RESULT.OK && response.Type == 0)
            AchievementMgr.Instance().GetAchById(response.RequestItem.Id).Reward();
        else if (response.Result == (int)CCGetTaskRewardResponse.Types.RESULT.OK && response.Type == 1)
        {
            // Only the daily-task branch also refreshes its list.
            DailyTaskMgr.Instance().GetDailyTaskById(response.RequestItem.Id).Reward();
            UIMgr2D.Instance().infPanelCtr.dailyTaskGroupCtr.UpdateAllItems();
        }

        Debug.Log("get reward response: id=" + response.RequestItem.Id + " type=" + response.RewardType + " result=" + response.Result + " num=" + response.RewardNum);
        return null;
    }

    /// <summary>
    /// 处理GetFreeReward相应
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleGetReward(NetMessage responseMsg)
    {
        CCGetRewardResponse response = CCGetRewardResponse.ParseFrom(responseMsg.content);
        int result = response.Result;

        // Success here is the plain int Result compared with Var.STATUS_OK, not a CCStatus. Only
        // on success are player data updated and events logged, while the dialog below is called
        // for every result. The two event checks are independent, so one response can log both.
        if (result == Var.STATUS_OK)
        {
            GameData.Instance().poolData.UpdateSelfData_Base(response.Player);
            if (response.Item.Type == 12)
                Flurry.FlurryLogEvent(Flurry.CUE_BOX_OBTAIN, response.Item.Id);
            if (response.Type == 3)
                Flurry.FlurryLogEvent(Flurry.FREE_COINS_GET_SUCCESS, 1);
        }

        UIMgr2D.Instance().dlgPanelCtr.operationResponseDlgCtr.OnResponse_GetFreeReward(response);

        return null;
    }

    private object HandleFacebookLink(NetMessage responseMsg)
    {
        CCFacebookLinkResponse response = CCFacebookLinkResponse.ParseFrom(responseMsg.content);

         // STATUS_CD rebuilds the local player through the create path and stores the returned
         // token. STATUS_OK updates player data in full and logs a first-link event. Any other
         // result copies only OtherData. Every branch reads response.Player.
         switch (response.Result)
        {
            case Var.STATUS_CD:
                GameData.Instance().poolData.UpdateSelfData_Create(response.Player);
                GameData.Instance().poolData.selfData.UpdateToken(response.Player.Token);
                break;
            case Var.STATUS_OK:
                GameData.Instance().playerData.Update(response.Player, true);
                Flurry.FlurryLogEvent(Flurry.FACEBOOK_FIRST_LINK_SUCCESS, 1);
                break;
            default:
                {
                    GameData.Instance().playerData.other_data.Update(response.Player.OtherData);
                    break;
                }
        }

        // The dialogs are refreshed and GameData is saved whatever the result was, failures
        // included.
        UIMgr2D.Instance().dlgPanelCtr.settingDlgCtr.UpdateUI_Out();
        UIMgr2D.Instance().dlgPanelCtr.operationResponseDlgCtr.OnResponse_FacebookLink(response);
        GameData.Instance().Save();
        Debug.Log("***** face book link response result=" + response.Result);
        return null;
    }


    private object HandleFacebookUnlink(NetMessage responseMsg)
    {
        // Unlike linking, unlinking applies only OtherData, whatever the result, and does not call
        // GameData.Save.
        CCFacebookUnlinkResponse response = CCFacebookUnlinkResponse.ParseFrom(responseMsg.content);
        //获取服务器返回的游戏数据
        GameData.Instance().playerData.other_data.Update(response.Player.OtherData);

        UIMgr2D.Instance().dlgPanelCtr.settingDlgCtr.UpdateUI_Out();
        UIMgr2D.Instance().dlgPanelCtr.operationResponseDlgCtr.OnResponse_FacebookUnlink(response);
        Debug.Log("***** face book unlink response result=" + response.Result);
        return null;
    }
    #endregion
}
