/*
 * Routes in-match server responses by api id to handlers that parse the payload, check its
 * CCStatus and push the result into the pool-table controller, the play panel or the shared
 * GameData records. Accept takes every id, so the switch in HandleMessage decides what is handled,
 * and ids without a case are dropped. Most handlers act only when CheckError finds no error and
 * otherwise skip the update without notice. HandleSync instead reports failure to NetMgr. State
 * lives in the GameData, GameMgr, UIMgr2D and NetMgr singletons, because this class has no fields
 * of its own.
 */
using MMNet;
using System;
using UnityEngine;
using com.zenradex.proto;
using com.zenradex.msg.api;

public class NetMsgHandle_PlayScene : INetMessageCallback
{
    /// <summary>
    /// Returns true for every id without logging, so the filtering is left to the switch in
    /// HandleMessage.
    /// </summary>
    public bool Accept(int api)
    {
        return true;    //全部接收
    }

    public void HandleMessage(NetMessage responseMsg)
    {
        object response = null;
        // CAMP is parsed with the PVP response type inside HandleCamp. Ids not listed reach
        // default and are ignored.
        switch (responseMsg.api)
        {
            case ClientApiId.PING:
                response = HandleNone();
                break;
            case ClientApiId.LEAVE_ROOM:
                response = HandleLeaveRoom(responseMsg);
                break;
            case ClientApiId.WIN:
                response = HandleWin(responseMsg);
                break;
            case ClientApiId.PVP:
                response = HandlePVP(responseMsg);
                break;
            case ClientApiId.EXCHANGE_TURN:
                response = HandleExchangeTurn(responseMsg);
                break;
            case ClientApiId.CAMP:
                response = HandleCamp(responseMsg);
                break;
            case ClientApiId.SYNC:
                response = HandleSync(responseMsg);
                break;
            case ClientApiId.NEW_ROUND_START:
                response = HandleNewRoundStart(responseMsg);
                break;
            case ClientApiId.SHOOT:
                response = HandleShoot(responseMsg);
                break;
            case ClientApiId.CHAT:
                response = HandleChat(responseMsg);
                break;

            default:
                break;
        }
    }

    #region 私有函数
    /// <summary>
    /// 通用错误检查
    /// </summary>
    /// <param name="status"></param>
    /// <returns></returns>
    private bool CheckError(com.zenradex.proto.CCStatus status)
    {
        // Only Var.STATUS_ERROR counts as failure, and every other status returns false. The log
        // text names a match response whichever handler made the call.
        if (status.Status == Var.STATUS_ERROR)
        {
            //错误
            string s = status.ErrorReason;
            DebuggerUtil.Log("[***NetMsgHandle_PlayScene***]:  get match response error!" + s);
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
    /// 离开房间
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleLeaveRoom(NetMessage responseMsg)
    {
        PoolData poolData = GameData.Instance().poolData;
        CCLeaveRoomResponse response = CCLeaveRoomResponse.ParseFrom(responseMsg.content);
        CCStatus status = response.Status;

        // On success the opponent is marked as gone before any type check. The flag is therefore
        // set even when the response has no type or a type not listed below.
        if (!CheckError(status))
        {
            poolData.opponentLeft = true;
            // Without the optional player field, self data keeps its old values.
            if (response.HasPlayer)
                poolData.UpdateSelfData_Base(response.Player);

            if (response.HasType) //返回类型
            {
                PoolCtr poolCtr = GameMgr.Instance().M_PlaySceneCtr.poolCtr;

                // Leaving during the game and a server-side disconnect both notify the pool
                // controller. Leaving after the game only logs. Any other type does nothing beyond
                // the flag set above.
                switch (response.Type)
                {
                    case LeaveRoomResponseType.STATUS_IN_GAME://离开比赛
                        poolCtr.OnNetResponse_LeaveRoom();
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]: leaveRoom in game");
                        break;
                    case LeaveRoomResponseType.STATUS_AFTER_GAME://离开结果
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]: leaveRoom after game");
                        break;
                    case LeaveRoomResponseType.STATUS_LOST_CONNECTION://服务器主动断开
                        poolCtr.OnNetResponse_LeaveRoom();
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]: leaveRoom lost connection");
                        break;

                }
            }
        }

        return response;
    }

    /// <summary>
    /// 每盘获得胜利者，在pvp之前发送，
    /// 若选中第一个球并进洞则为胜子,盘间清台，可获得额外奖励
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleWin(NetMessage responseMsg)
    {
        PoolData poolData = GameData.Instance().poolData;
        CCWinResponse response = CCWinResponse.ParseFrom(responseMsg.content);
        CCStatus status = response.Status;

        if (!CheckError(status))
        {
            if (response.HasPlayer)
                poolData.UpdateSelfData_Base(response.Player);

            // The win record is stored in NetData before the controller is told, so it already
            // holds this response when OnNetResponse_Win runs.
            NData.winData.Update(response);
            PoolCtr poolCtr = GameMgr.Instance().M_PlaySceneCtr.poolCtr;

            poolCtr.OnNetResponse_Win(response.IsWin, response.IsTourChampion);
        }

        return response;
    }
    /// <summary>
    /// pvp同步数据，包括角度，力度，歪头，定位球，换球权，进球者
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandlePVP(NetMessage responseMsg)
    {
        CCPVPResponse response = CCPVPResponse.ParseFrom(responseMsg.content);
        CCStatus status = response.Status;

        if (!CheckError(status))
        {
            // A response without a type does nothing. So does a type that has no case below.
            if (response.HasType)
            {
                PoolCtr poolCtr = GameMgr.Instance().M_PlaySceneCtr.poolCtr;
                PlayPanelCtr playPanelCtr = GameMgr.Instance().M_PlaySceneCtr.PPanelCtr;

                switch (response.Type)
                {
                    // Coarse and fine angle updates share OnNetResponse_SetAimAngle and differ
                    // only in the bool. ANGULAR_VELOCITY uses a separate quick setter with the
                    // same AimAngle field.
                    case PVPType.ADJUST_ANGLE:
                        poolCtr.OnNetResponse_SetAimAngle(response.Data.AimAngle,false); 
                        break;
                    case PVPType.ANGULAR_VELOCITY:
                        poolCtr.OnNetResponse_QuickSetAimAngle(response.Data.AimAngle);
                        break;
                    case PVPType.FINE_ADJUST_ANGLE:
                        poolCtr.OnNetResponse_SetAimAngle(response.Data.AimAngle,true);
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp fine adjust angle : curAimAngle=" + poolCtr.GetAimAngle() + " net animAngle=" + response.Data.AimAngle);
                        break;
                    case PVPType.ADJUST_STRENGTH:
                        // Strength and the three spin cases go to play-panel controls rather than
                        // to the pool controller.
                        playPanelCtr.forceCtr.OnNetResponse(response.Data.Strength);//pvp_adjust_strength
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp adjust strength");
                        break;
                    case PVPType.SHOOT:
                        // SHOOT passes the whole Data record rather than single fields.
                        poolCtr.OnNetResponse_OppoShoot(response.Data);
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp shoot");
                        break;
                    case PVPType.SPIN_SHOW:
                        playPanelCtr.spinCtr.OnNetResponse_Show();//pvp_spin_show
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp spin show");
                        break;
                    case PVPType.SPIN_ADJUST:
                        playPanelCtr.spinCtr.OnNetResponse_Adjust(response.Data.AimPx,response.Data.AimPy);//pvp_spin_adjust
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp adjust spin");
                        break;

                    case PVPType.SPIN_CLOSE:
                        playPanelCtr.spinCtr.OnNetResponse_Close();//pvp_spin_close
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp spin close");
                        break;

                    case PVPType.FREE_BALL_SHOW:
                        // Show and move both pass the ball position list. Select and cancel carry
                        // no data.
                        poolCtr.OnNetResponse_FreeBallShow(response.Data.BallPosList);
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp freeball show");
                        break;
                    case PVPType.FREE_BALL_SELECTED:
                        poolCtr.OnNetResponse_FreeBallSelected();
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp freeball selected");
                        break;
                    case PVPType.FREE_BALL_SELECTED_CANCLE:
                        poolCtr.OnNetResponse_FreeBallSelected_Cancle();
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp freeball selected cancle");
                        break;
                    case PVPType.FREE_BALL_MOVE:
                        poolCtr.OnNetResponse_FreeBallMove(response.Data.BallPosList);
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp freeball move");
                        break;

                    case PVPType.BREAKOFF_ANIMATION:
                        poolCtr.OnNetResponse_ShowBreakOff_Animation();
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp breakoff animation");
                        break;
                    case PVPType.BREAKOFF_NOT_EXCHANGE_TURN: //开局放飞打白球被吃，要收回杆推荐的时候，要发送该请求
                        // This type is matched but causes no action when received.
                        break;
                    case PVPType.EXCHANGE_TURN_OK:
                        poolCtr.OnNetResponse_ExchangeTurnOK();
                        DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]:  pvp exchange turn ok");
                        break;
                    case PVPType.SWITCH_VIEW_BTN://4.1 二期逻辑
                        poolCtr.OnNetResponse_SwitchViewBtn();
                        break;
                    case PVPType.ADJUST_ANGLE_3D://4.1 二期逻辑
                        // The 3D adjust passes pitch and yaw, while the fine 3D adjust below
                        // passes yaw only.
                        poolCtr.OnNetResponse_AdjustAngle_3d(response.Data.IdealPitch, response.Data.IdealYaw);
                        break;
                    case PVPType.FINE_ADJUST_ANGLE_3D://4.1 二期逻辑
                        poolCtr.OnNetResponse_FineAdjustAngle_3d(response.Data.IdealYaw);
                        break;
                    case PVPType.CHANGE_STICK://4.1 二期逻辑
                        poolCtr.OnNetResponse_ChangeStick(response.Data.StickIndex);
                        break;

                    case PVPType.PICK_POCKET_START://4.1 二期逻辑
                        poolCtr.OnNetResponse_PickPocketStart();
                        break;

                    case PVPType.PICK_POCKET_END://4.1 二期逻辑
                        // Only the end of a pocket pick carries data, the chosen pocket id.
                        poolCtr.OnNetResponse_PickPocketEnd(response.Data.TargetPocketId);
                        break;

                    case PVPType.PUSH_OUT://4.1 二期逻辑
                        poolCtr.OnNetResponse_PushOut(); 
                        break;
                    case PVPType.GIVE_UP_STROKE://4.1 二期逻辑
                        poolCtr.OnNetResponse_GiveUpStroke();
                        break;
                }
            }
        }

        return response;
    }

    /// <summary>
    /// 处理射球相应
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleShoot(NetMessage responseMsg)
    {
        CCShootResponse response = CCShootResponse.ParseFrom(responseMsg.content);
        CCStatus status = response.Status;

        if (!CheckError(status))
        {
            // The shot id goes to the opponent's shoot data when the server flags the shot as AI,
            // and otherwise to the player's own. Each record keeps only the latest id.
            if (response.IsAI)
                GameData.Instance().poolData.oppoShootData.shootResponseId = response.ShootId;
            else
                GameData.Instance().poolData.selfShootData.shootResponseId = response.ShootId;

            DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]: ----- shoot response -----");
        }

        return response;
    }

    /// <summary>
    /// 处理交换球权相应
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleExchangeTurn(NetMessage responseMsg)
    {
        CCExchangeTurnResponse response = CCExchangeTurnResponse.ParseFrom(responseMsg.content);
        CCStatus status = response.Status;

        if (!CheckError(status))
        {
            // The exchange-turn sync is stored with 0 as the second argument. The sync and
            // new-round handlers pass the response's TransactionId there.
            GameData.Instance().netData.exchangeTurn_SyncData.Update(response.SyncData, 0);
            DebuggerUtil.Log("***[NetMsgHandle_PlayScene***]: ----- pvp exchange turn -----");
        }

        return response;
    }

    /// <summary>
    /// 处理 10杆 球权裁决相应
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleCamp(NetMessage responseMsg)
    {
        // The camp decision arrives as a CCPVPResponse. Only Data.Camp is read, and the Type field
        // is ignored.
        CCPVPResponse response = CCPVPResponse.ParseFrom(responseMsg.content);
        CCStatus status = response.Status;

        if (!CheckError(status))
        {
            PoolCtr poolCtr = GameMgr.Instance().M_PlaySceneCtr.poolCtr;
            poolCtr.OnNetResponse_ConfirmCamp(response.Data.Camp);
        }

        return response;
    }

    /// <summary>
    /// 处理同步消息
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleSync(NetMessage responseMsg)
    {
        CCSyncResponse response = CCSyncResponse.ParseFrom(responseMsg.content);
        CCStatus status = response.Status;

        if (!CheckError(status))
        {
            // The sync data is stored before SyncSuccess is called, so it is in place when NetMgr
            // proceeds. On error SyncFaild is called and the stored data is left as it was.
            GameData.Instance().netData.resume_SyncData.Update(response.SyncData, response.TransactionId);
            NetMgr.Instance().SyncSuccess();
        }
        else
        {
            NetMgr.Instance().SyncFaild();
        }

        return response;
    }

    /// <summary>
    /// 处理自由球桌
    /// </summary>
    /// <param name="responseMsg"></param>
    /// <returns></returns>
    private object HandleNewRoundStart(NetMessage responseMsg)
    {
        CCNewRoundStartResponse response = CCNewRoundStartResponse.ParseFrom(responseMsg.content);
        CCStatus status = response.Status;

        if (!CheckError(status))
        {
            // Only stores the sync data with its transaction id. No controller is notified here.
            GameData.Instance().netData.newRoundStart_SyncData.Update(response.SyncData, response.TransactionId);
        }

        return response;
    }

    private object HandleChat(NetMessage responseMsg)
    {
        // Chat has no status check, so the opponent's chat id is shown for every response.
        CCChatResponse response = CCChatResponse.ParseFrom(responseMsg.content);
        //聊天显示
        UIMgr2D.Instance().playPanelCtr.ShowOppoChat(response.Id);
        Debug.Log(" chat .......="+response.Id);
        return response;
    }
    #endregion

    #region getter/setter
    /// <summary>
    /// Each read goes through GameData.Instance(), so these properties reflect whatever instance is
    /// current at the time of the call.
    /// </summary>
    public NetData NData
    {
        get { return GameData.Instance().netData; }
    }
    public PoolData PData
    {
        get { return GameData.Instance().poolData; }
    }
    #endregion

}
