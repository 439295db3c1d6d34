// Stand-in for the game's server (see GameServer.cs): the answer to each request.
using System.Collections.Generic;
using com.zenradex.proto;

namespace PoolServer
{
    public partial class GameServer
    {
        const int START_COIN = 1000;
        const int START_GEM = 10;
        const int FREE_COINS = 100;
        const long FREE_COINS_INTERVAL = 3600 * 1000L;
        const long DAY = 24 * 3600 * 1000L;
        const int BONUS_DAYS = 7;
        const string MIN_CLIENT_VERSION = "1.0.1";
        const string CLIENT_VERSION = "1.0.2";

        /// <summary>
        /// A game against the AI; a tournament is three of them, with the fee paid in the first.
        /// </summary>
        class Match
        {
            public VsModeData mode;
            public long entryFee;
            public PlayerRecord ai;
            public Tour tour;
            public int turn;
            public int camp;
            public int foul;
            public IList<CCBall> balls;
            public int selfShootId = -1;
            public int oppoShootId = -1;
            public int selfPocketId = -1;
            public int stickIndex;
            public long roundEnd;
        }

        void Handle(Session s, int api, long tid, byte[] content)
        {
            if (api == ApiCode.API_LOGIN_REQUEST)
            {
                Login(s, tid, CCLoginRequest.ParseFrom(content));
                return;
            }
            PlayerRecord p = s.player;
            if (p == null)
                return;
            switch (api)
            {
                case ApiCode.API_HEART_BEAT_REQUEST:
                    Reply(s, api, tid, CCHeartbeatResponse.CreateBuilder().SetRequestTime(CCHeartbeatRequest.ParseFrom(content).RequestTime).Build());
                    break;
                case ApiCode.API_MATCH_REQUEST:
                    StartMatch(s, tid, CCMatchRequest.ParseFrom(content).ContestType);
                    break;
                case ApiCode.API_MATCH_QUIT_REQUEST:
                    s.match = null;
                    break;
                case ApiCode.API_WIN_REQUEST:
                    Win(s, tid, CCWinRequest.ParseFrom(content).Win == 0);
                    break;
                case ApiCode.API_LEAVE_ROOM_REQUEST:
                    if (s.match != null)
                        EndGame(s.match, p, false);
                    s.match = null;
                    Reply(s, api, tid, CCLeaveRoomResponse.CreateBuilder().SetStatus(Ok()).SetPlayer(p.ToPlayer()).Build());
                    break;
                case ApiCode.API_PVP_REQUEST:
                    Pvp(s, CCPVPRequest.ParseFrom(content));
                    break;
                case ApiCode.API_SHOOT_REQUEST:
                    CCGameData shot = CCPVPRequest.ParseFrom(content).Data;
                    Keep(s.match, shot);
                    Reply(s, api, tid, CCShootResponse.CreateBuilder().SetStatus(Ok()).SetIsAI(shot.IsAI).SetShootId(shot.ShootId).Build());
                    break;
                case ApiCode.API_CAMP_REQUEST:
                    int camp = CCCampRequest.ParseFrom(content).Camp;
                    if (s.match != null)
                        s.match.camp = camp;
                    Reply(s, api, tid, CCPVPResponse.CreateBuilder().SetStatus(Ok()).SetData(CCGameData.CreateBuilder().SetCamp(camp)).Build());
                    break;
                case ApiCode.API_EXCHANGE_TURN_REQUEST:
                    CCGameData exchange = CCExchangeTurnRequest.ParseFrom(content).Data;
                    Keep(s.match, exchange);
                    NewRound(s.match, p, exchange.IsAI ? 0 : 1);
                    Reply(s, api, tid, CCExchangeTurnResponse.CreateBuilder().SetStatus(Ok()).SetSyncData(SyncData(s.match)).Build());
                    break;
                case ApiCode.API_NEWROUNDSTART_REQUSET:
                    CCGameData round = CCNewRoundStartRequest.ParseFrom(content).Data;
                    Keep(s.match, round);
                    NewRound(s.match, p, round.IsAI ? 1 : 0);
                    Reply(s, api, tid, CCNewRoundStartResponse.CreateBuilder().SetStatus(Ok()).SetSyncData(SyncData(s.match)).SetTransactionId(tid).Build());
                    break;
                case ApiCode.API_SYNC_REQUEST:
                    Reply(s, api, tid, CCSyncResponse.CreateBuilder().SetStatus(Ok()).SetSyncData(SyncData(s.match)).SetTransactionId(tid).Build());
                    break;
                case ApiCode.API_REMATCH_REQUEST:
                    // The AI opponent declines.
                    Reply(s, ApiCode.API_ACCEPT_REQUEST, tid, null);
                    break;
                case ApiCode.API_CHAT_REQUEST:
                    // The AI opponent answers with the same line.
                    Reply(s, api, tid, CCChatResponse.CreateBuilder().SetId(CCChatRequest.ParseFrom(content).Id).Build());
                    break;
                case ApiCode.API_BUY_ITEM_REQUEST:
                    BuyItem(s, tid, CCBuyItemRequest.ParseFrom(content));
                    break;
                case ApiCode.API_CHANGE_CUE_REQUEST:
                    int cue = CCUpdatePlayerRequest.ParseFrom(content).Index;
                    if (p.cues.ContainsKey(cue))
                        p.cueId = cue;
                    break;
                case ApiCode.API_CHANGE_TABLE_REQUEST:
                    int table = CCUpdatePlayerRequest.ParseFrom(content).Index;
                    if (p.tables.Contains(table))
                        p.tableId = table;
                    break;
                case ApiCode.API_CHANGE_ICON_REQUEST:
                    int icon = CCUpdatePlayerRequest.ParseFrom(content).Index;
                    if (p.icons.Contains(icon))
                        p.iconId = icon;
                    break;
                case ApiCode.API_CHANGE_USER_NAME_REQUEST:
                    p.name = CCChangeUserNameRequest.ParseFrom(content).UserName;
                    break;
                case ApiCode.API_GET_PLAYER_DATA_REQUEST:
                    CCGetPlayerDataRequeset get = CCGetPlayerDataRequeset.ParseFrom(content);
                    PlayerRecord other;
                    CCGetPlayerDataResponse.Builder data = CCGetPlayerDataResponse.CreateBuilder().SetType(get.Type);
                    if (m_Players.TryGetValue(get.UserId, out other))
                        data.SetStatus(Ok()).SetPlayer(other.ToPlayer());
                    else
                        data.SetStatus(Error("no such player"));
                    Reply(s, api, tid, data.Build());
                    break;
                case ApiCode.API_ONLINE_REQUEST:
                    Reply(s, api, tid, null);
                    break;
                case ApiCode.API_UPLOAD_TASK_DATA_REQEUST:
                    CCUploadTaskDataRequest upload = CCUploadTaskDataRequest.ParseFrom(content);
                    Progress(p, upload.Type, upload.Item);
                    break;
                case ApiCode.API_GET_TASK_REWARD_REQEUST:
                    TaskReward(s, tid, CCGetTaskRewardRequest.ParseFrom(content));
                    break;
                case ApiCode.API_OPEN_BOX_REQUEST:
                    OpenBox(s, tid, CCOpenBoxRequest.ParseFrom(content).BoxId);
                    break;
                case ApiCode.API_COMPOSE_CUE_REQUEST:
                    ComposeCue(s, tid, CCComposeCueRequest.ParseFrom(content).CueId);
                    break;
                case ApiCode.API_SPIN_REQUEST:
                    Spin(s, tid);
                    break;
                case ApiCode.API_RANK_REQUEST:
                    Rank(s, tid);
                    break;
                case ApiCode.API_GET_WEEK_RANK_REWARD_REQUEST:
                    WeekRankReward(s, tid, CCGetWeekRankRewardRequest.ParseFrom(content).Type);
                    break;
                case ApiCode.API_GET_REWARD_REQUEST:
                    CCGetRewardReqest reward = CCGetRewardReqest.ParseFrom(content);
                    GetReward(s, tid, reward.Type, reward.Id);
                    break;
                case ApiCode.API_FACEBOOK_LINK_REQUEST:
                    // Facebook's sign-in service can't be reached from here.
                    Reply(s, api, tid, CCFacebookLinkResponse.CreateBuilder().SetResult((int)CCFacebookLinkResponse.Types.RESULT.AUTH_FAILED).SetPlayer(p.ToPlayer()).Build());
                    break;
                case ApiCode.API_FACEBOOK_UNLINK_REQUEST:
                    Reply(s, api, tid, CCFacebookUnlinkResponse.CreateBuilder().SetResult((int)CCFacebookUnlinkResponse.Types.RESULT.AUTH_FAILED).SetPlayer(p.ToPlayer()).Build());
                    break;
                case ApiCode.API_CUE_CHARGE_REQUEST:
                    CCCueChargeRequest charge = CCCueChargeRequest.ParseFrom(content);
                    Reply(s, api, tid, CCCueChargeResponse.CreateBuilder().SetResult(CueCharge(p, charge.CueId, charge.OperateType))
                        .SetPlayer(p.ToPlayer()).SetCueId(charge.CueId).SetOperateType(charge.OperateType).Build());
                    break;
                case ApiCode.API_LIMITED_TIME_RESTART_REQUEST:
                    // The offer starts again at most once every 48 hours.
                    CCLimitedTimeRestartResponse.Builder restart = CCLimitedTimeRestartResponse.CreateBuilder();
                    if (Now() - p.limitedTimeRestartTime >= 2 * DAY)
                    {
                        p.limitedTimeRestartTime = Now();
                        p.limitedTimeRestartValid = true;
                        restart.SetResult(Var.RESULT_OK).SetRestartTime(p.limitedTimeRestartTime);
                    }
                    else
                    {
                        restart.SetResult(Var.RESULT_ERR_INVALID);
                    }
                    Reply(s, api, tid, restart.Build());
                    break;
                case ApiCode.API_GET_ROOM_MGR_STATE_REQUEST:
                    RoomMgrState(s, tid);
                    break;
                case ApiCode.API_UPDATE_IP_REQUEST:
                    p.ip = CCUpdateIpRequest.ParseFrom(content).Ip;
                    Reply(s, api, tid, null);
                    break;
            }
        }

        static CCStatus Ok()
        {
            return CCStatus.CreateBuilder().SetStatus(Var.STATUS_OK).Build();
        }

        static CCStatus Error(string reason)
        {
            return CCStatus.CreateBuilder().SetStatus(Var.STATUS_ERROR).SetErrorReason(reason).Build();
        }

        #region login

        void Login(Session s, long tid, CCLoginRequest req)
        {
            PlayerRecord p;
            int tokenState = Var.TOKEN_STATE_VALID;
            if (req.UserId == Var.INVALID_UID || !m_Players.TryGetValue(req.UserId, out p))
            {
                // A device the server doesn't know keeps its id; one without an id gets a new one.
                string id = req.UserId == Var.INVALID_UID ? System.Guid.NewGuid().ToString("N").Substring(0, 12) : req.UserId;
                p = NewPlayer(id, false);
                tokenState = Var.TOKEN_STATE_NEW;
            }
            else if (p.token != req.Token)
            {
                tokenState = Var.TOKEN_STATE_INVALID;
            }
            NewDay(p);
            NewWeek(p);
            CCLoginResponse.Builder rsp = CCLoginResponse.CreateBuilder().SetStatus(Ok()).SetCurrTimestamp(Now())
                .SetVersionState(req.ClientVersion == CLIENT_VERSION ? Var.VERSION_STATE_VALID : Var.VERSION_STATE_INVALID).SetTokenState(tokenState).SetServerVersion(MIN_CLIENT_VERSION);
            s.player = null;
            if (tokenState != Var.TOKEN_STATE_INVALID)
            {
                s.player = p;
                // The match of a connection that dropped goes on here.
                Session dropped = m_Sessions.Find(o => o != s && o.player == p && o.match != null);
                if (dropped != null)
                {
                    s.match = dropped.match;
                    dropped.client.Close();
                    m_Sessions.Remove(dropped);
                }
                rsp.SetToken(p.token).SetPlayer(p.ToPlayer());
            }
            Reply(s, ApiCode.API_LOGIN_REQUEST, tid, rsp.Build());
        }

        PlayerRecord NewPlayer(string id, bool isAI)
        {
            PlayerRecord p = new PlayerRecord();
            p.id = id;
            p.isAI = isAI;
            p.name = "Guest" + m_Random.Next(1000, 10000);
            p.token = System.Guid.NewGuid().ToString("N");
            p.coin = START_COIN;
            p.gem = START_GEM;
            p.cueId = Var.DEFAULT_CUE_ID;
            p.AddCue(Var.DEFAULT_CUE_ID);
            p.tables.Add(0);
            p.icons.Add(0);
            for (int i = 0; i < BONUS_DAYS; i++)
                p.dailyBonus.Add(Var.DAILYBOUNS_CANNOT_REWARD);
            m_Players.Add(id, p);
            return p;
        }

        /// <summary>
        /// On a player's first login of a day: the next daily bonus opens (after the last the week
        /// of bonuses starts over), four daily tasks are drawn afresh and the spin is free once.
        /// </summary>
        void NewDay(PlayerRecord p)
        {
            long today = Now() / DAY;
            if (p.day == today)
                return;
            p.day = today;
            if (!p.dailyBonus.Contains(Var.DAILYBOUNS_UNREWARD))
            {
                int next = p.dailyBonus.IndexOf(Var.DAILYBOUNS_CANNOT_REWARD);
                if (next < 0)
                {
                    for (int i = 0; i < BONUS_DAYS; i++)
                        p.dailyBonus[i] = Var.DAILYBOUNS_CANNOT_REWARD;
                    next = 0;
                }
                p.dailyBonus[next] = Var.DAILYBOUNS_UNREWARD;
            }
            List<int> ids = new List<int>();
            for (int i = 0; i < DailyTaskMgr.NUM; i++)
                ids.Add(DailyTaskData.GetData(i).m_Id);
            p.dailyTaskIds.Clear();
            while (p.dailyTaskIds.Count < DailyTaskMgr.SHOWNUM)
            {
                int i = m_Random.Next(ids.Count);
                p.dailyTaskIds.Add(ids[i]);
                ids.RemoveAt(i);
            }
            p.dailyTasks.Clear();
            p.taskTime = Now();
            p.freeSlot = true;
        }

        static long ThisWeek()
        {
            return Now() / (7 * DAY);
        }

        /// <summary>
        /// A new week keeps the last one's winnings for the rank rewards (-1 for a week without a
        /// game) and starts from zero.
        /// </summary>
        void NewWeek(PlayerRecord p)
        {
            long week = ThisWeek();
            if (p.week == week)
                return;
            p.lastWeeklyWinnings = p.week == week - 1 && p.playedWeek == p.week ? p.weeklyWinnings : -1;
            p.weeklyWinnings = 0;
            p.prizedState = 0;
            p.week = week;
        }

        #endregion

        #region match

        void StartMatch(Session s, long tid, int contestType)
        {
            PlayerRecord p = s.player;
            VsModeData mode = VsModeData.GetVsModeDataById(contestType);
            bool allIn = mode.m_EntryFee == -1;
            long fee = allIn ? p.coin : mode.m_EntryFee;
            if (p.coin < (allIn ? Var.ALLIN_LEASTCOIN : fee))
            {
                Reply(s, ApiCode.API_MATCH_REQUEST, tid, CCMatchResponse.CreateBuilder().SetStatus(Error("coin not enough")).SetContestType(contestType).Build());
                return;
            }
            Match match = new Match();
            match.mode = mode;
            match.entryFee = fee;
            if (contestType >= Var.TYPE_8BALL_TOUR_START_ID)
            {
                match.tour = new Tour(p, this);
                match.ai = match.tour.Opponent();
                SendTour(s, match.tour);
            }
            else
            {
                match.ai = NewAI(p);
            }
            s.match = match;
            SendMatch(s, tid, match);
        }

        PlayerRecord NewAI(PlayerRecord p)
        {
            PlayerRecord ai = NewPlayer("ai" + System.Guid.NewGuid().ToString("N").Substring(0, 10), true);
            ai.exp = p.exp / 2 + m_Random.Next((int)System.Math.Min(p.exp + 1, int.MaxValue));
            ai.iconId = m_Random.Next(Var.AVATAR_NUM);
            ai.icons.Add(ai.iconId);
            return ai;
        }

        /// <summary>
        /// The rack is laid out by the game's own rule for the mode; who breaks is drawn.
        /// </summary>
        void SendMatch(Session s, long tid, Match match)
        {
            PoolTable table = new PoolTable();
            table.setRule(PoolData.IsEightBall(match.mode.m_Id) ? (PoolRule)new EightBallVsRule() : new NineBallVsRule());
            table.reset();
            List<CCBall> balls = new List<CCBall>();
            foreach (PoolBall b in table.balls)
                balls.Add(CCBall.CreateBuilder().SetBallId(b.id).SetPosX(b.x).SetPosY(b.y).SetIsAvailable(b.isAvailable).SetIsVisible(b.IsVisible()).Build());
            match.balls = balls;
            bool isFirst = m_Random.Next(2) == 0;
            NewRound(match, s.player, isFirst ? 0 : 1);

            Reply(s, ApiCode.API_MATCH_REQUEST, tid, CCMatchResponse.CreateBuilder().SetStatus(Ok()).SetContestType(match.mode.m_Id)
                .SetOpponentInfo(match.ai.ToPlayer()).AddRangeBallPos(balls).SetIsFirst(isFirst).SetInitCamp(0).SetInitState(0)
                .SetIsOppoAi(true).SetEntryFee(match.entryFee).Build());
        }

        void Win(Session s, long tid, bool isWin)
        {
            Match match = s.match;
            PlayerRecord p = s.player;
            if (match == null)
            {
                Reply(s, ApiCode.API_WIN_REQUEST, tid, CCWinResponse.CreateBuilder().SetStatus(Error("not in a match")).Build());
                return;
            }
            CCWinResponse.Builder rsp = CCWinResponse.CreateBuilder().SetStatus(Ok()).SetIsWin(isWin);
            Tour tour = match.tour;
            if (tour != null && isWin && !tour.IsFinal)
            {
                // A round of a tournament won: the next one is against the winner beside.
                tour.Advance(true);
                Reply(s, ApiCode.API_WIN_REQUEST, tid, rsp.SetPlayer(p.ToPlayer()).Build());
                SendTour(s, tour);
                Match next = new Match();
                next.mode = match.mode;
                next.entryFee = match.entryFee;
                next.tour = tour;
                next.ai = tour.Opponent();
                s.match = next;
                SendMatch(s, tid, next);
                return;
            }
            if (tour != null)
            {
                tour.Advance(isWin);
                SendTour(s, tour);
            }

            int reward = EndGame(match, p, isWin);
            CueData cue = CueData.GetCueDataById(p.cueId);
            int rewardExp = isWin ? match.mode.m_RewardExp : 0;
            int expAdd = rewardExp * cue.m_ExpAdd / 100;
            int backCoin = (int)(match.entryFee * cue.m_CoinBack / 100);
            p.exp += rewardExp + expAdd;
            p.coin += backCoin;
            s.match = null;
            Reply(s, ApiCode.API_WIN_REQUEST, tid, rsp.SetPlayer(p.ToPlayer()).SetIsTourChampion(tour != null && isWin)
                .SetRewardCoin(reward).SetRewardExp(rewardExp).SetBackCoin(backCoin).SetExpAdd(expAdd).Build());
        }

        /// <summary>
        /// Settles a finished game or tournament: the entry fee is paid, a win pays the mode's
        /// reward (all-in pays twice the stake), and the statistics and the cue's count follow.
        /// </summary>
        int EndGame(Match match, PlayerRecord p, bool isWin)
        {
            int kind = PoolData.IsEightBall(match.mode.m_Id) ? 0 : 1;
            int reward = 0;
            if (isWin)
                reward = (int)(match.mode.m_EntryFee == -1 ? match.entryFee * 2 : match.mode.m_Reward);
            p.coin += reward - match.entryFee;
            if (p.coin < 0)
                p.coin = 0;
            p.totalWinCoin += reward;
            p.weeklyWinnings += reward;
            p.playedWeek = p.week;
            if (isWin)
            {
                p.win[kind]++;
                p.winStreak[kind]++;
                if (match.tour != null)
                    p.tourWin[kind]++;
            }
            else
            {
                p.lose[kind]++;
                p.winStreak[kind] = 0;
            }
            CueState cue;
            if (p.cues.TryGetValue(p.cueId, out cue))
            {
                cue.useTimes++;
                if (isWin)
                    cue.winTimes++;
                if (cue.leftUseTimes > 0)
                    cue.leftUseTimes--;
                if (cue.leftUseTimes == 0 && cue.autoCharge)
                    CueCharge(p, p.cueId, (int)CCCueChargeRequest.Types.OPERATE_TYPE.CHARGE);
            }
            return reward;
        }

        void Pvp(Session s, CCPVPRequest req)
        {
            // Against the AI there is nobody to pass the event on to; what a resync needs is kept.
            if (s.match == null)
                return;
            if (req.Type == Var.TYPE_PICKPOCKET_END)
                s.match.selfPocketId = req.Data.TargetPocketId;
            else if (req.Type == Var.TYPE_CHANGESTICK)
                s.match.stickIndex = req.Data.StickIndex;
        }

        static void Keep(Match match, CCGameData data)
        {
            if (match == null)
                return;
            if (data.BallPosCount > 0)
                match.balls = data.BallPosList;
            if (data.HasCamp && data.Camp >= 0)
                match.camp = data.Camp;
            match.foul = data.Foul;
            if (data.ShootId >= 0)
            {
                if (data.IsAI)
                    match.oppoShootId = data.ShootId;
                else
                    match.selfShootId = data.ShootId;
            }
        }

        /// <summary>
        /// A round starts: turn 0 is the player's, 1 the AI's, timed by the round time of that side's
        /// cue (PoolData.GetRoundTime); the pocket called in the last round is cleared, as the client
        /// clears it.
        /// </summary>
        static void NewRound(Match match, PlayerRecord p, int turn)
        {
            if (match == null)
                return;
            match.turn = turn;
            match.selfPocketId = -1;
            match.roundEnd = Now() + (long)(1000 * (Var.STANDARD_ROUNDTIME + CueData.GetCueDataById(turn == 0 ? p.cueId : match.ai.cueId).m_Time));
        }

        /// <summary>
        /// The table as the last game data sent left it; turn is 1 for the player, 2 for the AI.
        /// </summary>
        static CCSyncData SyncData(Match match)
        {
            CCSyncData.Builder data = CCSyncData.CreateBuilder().SetPlaying(match != null);
            if (match == null)
                return data.Build();
            return data.SetTurn(match.turn + 1).SetRoundLeftTime(System.Math.Max(0, match.roundEnd - Now())).SetCamp(match.camp).AddRangeBallPos(match.balls).SetFoul(match.foul)
                .SetSelfShootId(match.selfShootId).SetOppoShootId(match.oppoShootId).SetSelfTargetPocketId(match.selfPocketId)
                .SetOppoTargetPocketId(-1).SetStickIndex(match.stickIndex).Build();
        }

        void SendTour(Session s, Tour tour)
        {
            Send(s, ApiCode.API_TOUR_STATE_RESPONSE, 0, CCTourRoomStateResponse.CreateBuilder().SetStatus(Ok()).AddRangeTourPlayerStates(tour.States()).Build());
        }

        void RoomMgrState(Session s, long tid)
        {
            // The players in a game of each mode now.
            Dictionary<int, long> counts = new Dictionary<int, long>();
            foreach (Session other in m_Sessions)
            {
                if (other.match == null)
                    continue;
                long n;
                counts.TryGetValue(other.match.mode.m_Id, out n);
                counts[other.match.mode.m_Id] = n + 1;
            }
            CCRoomMgrStateResponse.Builder rsp = CCRoomMgrStateResponse.CreateBuilder().SetResult(Var.RESULT_OK);
            foreach (KeyValuePair<int, long> c in counts)
                rsp.AddRoomMgrStates(CCRoomMgrState.CreateBuilder().SetId(c.Key).SetPlayerNum(c.Value));
            Reply(s, ApiCode.API_GET_ROOM_MGR_STATE_REQUEST, tid, rsp.Build());
        }

        #endregion

        #region shop

        void BuyItem(Session s, long tid, CCBuyItemRequest req)
        {
            PlayerRecord p = s.player;
            int result = Buy(p, req.Type, req.Id);
            CCBuyItemResponse.Builder rsp = CCBuyItemResponse.CreateBuilder().SetResult(result).SetType(req.Type).SetId(req.Id)
                .SetNum(req.Type == Var.ITEM_TYPE_TABLE ? Var.BUY_TABLE_GIFT_COIN : 1).SetPlayer(p.ToPlayer());
            if (req.HasProductId)
                rsp.SetProductId(req.ProductId);
            Reply(s, ApiCode.API_BUY_ITEM_REQUEST, tid, rsp.Build());
        }

        /// <summary>
        /// Items bought with coins or gems, at the price, price type and level of their table.
        /// </summary>
        int Buy(PlayerRecord p, int type, int id)
        {
            int priceType;
            int price;
            switch (type)
            {
                case Var.ITEM_TYPE_CUE:
                    CueData cue = CueData.GetCueDataById(id);
                    if (cue == null || cue.m_Type == CueData.TYPE_BOX)
                        return (int)CCBuyItemResponse.Types.RESULT.SHOP_ITEM_NOT_EXIST;
                    if (p.cues.ContainsKey(id))
                        return (int)CCBuyItemResponse.Types.RESULT.ALREADY_HAVE;
                    if (p.Lv < cue.m_UnlockLv)
                        return (int)CCBuyItemResponse.Types.RESULT.LEVEL_DEFICIENCY;
                    priceType = cue.m_PriceType;
                    price = cue.m_Price;
                    break;
                case Var.ITEM_TYPE_TABLE:
                    if (p.tables.Contains(id))
                        return (int)CCBuyItemResponse.Types.RESULT.ALREADY_HAVE;
                    TableData tableData = TableData.GetTableDataById(id);
                    priceType = tableData.m_priceType;
                    price = tableData.m_price;
                    break;
                case Var.ITEM_TYPE_BOX:
                    BoxData box = BoxData.GetBoxDataById(id);
                    priceType = box.m_PriceType;
                    price = box.m_Price;
                    break;
                case Var.ITEM_TYPE_ICON:
                    if (p.icons.Contains(id))
                        return (int)CCBuyItemResponse.Types.RESULT.ALREADY_HAVE;
                    AvatarIconData icon = AvatarIconData.GetAvatarIconDataById(id);
                    priceType = icon.m_PriceType;
                    price = icon.m_Price;
                    break;
                default:
                    // Coin and gem packs are paid with money: the store's receipt can't be checked
                    // here, so the purchase is refused.
                    return (int)CCBuyItemResponse.Types.RESULT.REQUEST_NOT_VALID;
            }
            if (priceType == Var.ITEM_TYPE_COIN && p.coin < price)
                return (int)CCBuyItemResponse.Types.RESULT.MONEY_NOT_ENOUGH;
            if (priceType == Var.ITEM_TYPE_GEM && p.gem < price)
                return (int)CCBuyItemResponse.Types.RESULT.GOLDBAR_NOT_ENOUGH;
            Pay(p, priceType, price);
            AddItem(p, type, id, 1);
            if (type == Var.ITEM_TYPE_TABLE)
                p.coin += Var.BUY_TABLE_GIFT_COIN;
            return (int)CCBuyItemResponse.Types.RESULT.OK;
        }

        static void Pay(PlayerRecord p, int priceType, int price)
        {
            if (priceType == Var.ITEM_TYPE_COIN)
                p.coin -= price;
            else
                p.gem -= price;
        }

        static void AddItem(PlayerRecord p, int type, int id, int num)
        {
            switch (type)
            {
                case Var.ITEM_TYPE_COIN:
                    p.coin += num;
                    break;
                case Var.ITEM_TYPE_GEM:
                    p.gem += num;
                    break;
                case Var.ITEM_TYPE_CUE:
                    p.AddCue(id);
                    break;
                case Var.ITEM_TYPE_TABLE:
                    if (!p.tables.Contains(id))
                        p.tables.Add(id);
                    break;
                case Var.ITEM_TYPE_BOX:
                    p.Add(p.boxes, id, num);
                    break;
                case Var.ITEM_TYPE_FRAGMENT:
                    p.Add(p.fragments, id, num);
                    break;
                case Var.ITEM_TYPE_ICON:
                    if (!p.icons.Contains(id))
                        p.icons.Add(id);
                    break;
            }
        }

        /// <summary>
        /// A fragment of a cue already owned is given as the cue's stand-in item instead.
        /// </summary>
        CCItem GiveFragment(PlayerRecord p, int fragmentId, int num, out bool instead)
        {
            CueData cue = CueData.GetCueDataById(FragmentData.GetCueIdByFragmentId(fragmentId));
            instead = p.cues.ContainsKey(cue.m_Id);
            if (!instead)
            {
                p.Add(p.fragments, fragmentId, num);
                return CCItem.CreateBuilder().SetId(fragmentId).SetType(Var.ITEM_TYPE_FRAGMENT).SetNum(num).Build();
            }
            int amount = m_Random.Next(cue.m_insteadMin, cue.m_insteadMax + 1);
            AddItem(p, cue.m_insteadType, 0, amount);
            return CCItem.CreateBuilder().SetId(0).SetType(cue.m_insteadType).SetNum(amount).Build();
        }

        /// <summary>
        /// A box holds a fragment of one of the box cues of its level.
        /// </summary>
        void OpenBox(Session s, long tid, int boxId)
        {
            PlayerRecord p = s.player;
            CCOpenBoxResponse.Builder rsp = CCOpenBoxResponse.CreateBuilder().SetBoxId(boxId);
            int have;
            p.boxes.TryGetValue(boxId, out have);
            if (have < 1)
            {
                Reply(s, ApiCode.API_OPEN_BOX_REQUEST, tid, rsp.SetResult((int)CCOpenBoxResponse.Types.RESULT.ITEM_NOT_ENOUGH)
                    .SetItem(CCItem.CreateBuilder().SetId(boxId).SetType(Var.ITEM_TYPE_BOX).SetNum(0)).Build());
                return;
            }
            p.boxes[boxId] = have - 1;
            int level = BoxData.GetBoxDataById(boxId).m_Type + 1;
            List<CueData> cues = new List<CueData>();
            foreach (CueData c in CueData.datas)
                if (c.m_Type == CueData.TYPE_BOX && c.m_Level == level)
                    cues.Add(c);
            int fragmentId = FragmentData.GetFragmentIdByCueId(cues[m_Random.Next(cues.Count)].m_Id);
            bool instead;
            CCItem item = GiveFragment(p, fragmentId, 1, out instead);
            Reply(s, ApiCode.API_OPEN_BOX_REQUEST, tid, rsp.SetResult(instead ? (int)CCOpenBoxResponse.Types.RESULT.SHOP_NONE_ITEM : (int)CCOpenBoxResponse.Types.RESULT.OK)
                .SetItem(item).SetPlayer(p.ToPlayer()).Build());
        }

        void ComposeCue(Session s, long tid, int cueId)
        {
            PlayerRecord p = s.player;
            int fragmentId = FragmentData.GetFragmentIdByCueId(cueId);
            int have;
            p.fragments.TryGetValue(fragmentId, out have);
            int result = Var.RESULT_OK;
            if (p.cues.ContainsKey(cueId))
                result = Var.RESULT_ERR_OWNED;
            else if (have < Var.CUE_FRAGMENT_NUM)
                result = Var.RESULT_ERR_METRAIL_NOT_EH;
            else
            {
                p.fragments[fragmentId] = have - Var.CUE_FRAGMENT_NUM;
                p.AddCue(cueId);
            }
            Reply(s, ApiCode.API_COMPOSE_CUE_REQUEST, tid, CCComposeCueResponse.CreateBuilder().SetResult(result).SetCueId(cueId).SetPlayer(p.ToPlayer()).Build());
        }

        int CueCharge(PlayerRecord p, int cueId, int operateType)
        {
            CueState state;
            if (!p.cues.TryGetValue(cueId, out state))
                return Var.RESULT_ERR_NOT_OWNED;
            bool open = operateType == (int)CCCueChargeRequest.Types.OPERATE_TYPE.OPEN;
            // Auto-charge opened on a spent cue charges it at once, as at its last use, and is
            // on only once that charge is paid.
            if (operateType != (int)CCCueChargeRequest.Types.OPERATE_TYPE.CHARGE && (!open || state.leftUseTimes != 0))
            {
                state.autoCharge = open;
                return Var.RESULT_OK;
            }
            CueData cue = CueData.GetCueDataById(cueId);
            if (p.coin < cue.m_Charge)
                return Var.RESULT_ERR_COIN_NOT_EH;
            p.coin -= cue.m_Charge;
            state.leftUseTimes = cue.m_Durability;
            state.autoCharge |= open;
            return Var.RESULT_OK;
        }

        /// <summary>
        /// Free once a day, else SLOT_PRICE gems; the slot is drawn by the Spin table's
        /// probabilities.
        /// </summary>
        void Spin(Session s, long tid)
        {
            PlayerRecord p = s.player;
            CCSpinResponse.Builder rsp = CCSpinResponse.CreateBuilder();
            if (p.freeSlot)
                p.freeSlot = false;
            else if (p.gem < Var.SLOT_PRICE)
            {
                Reply(s, ApiCode.API_SPIN_REQUEST, tid, rsp.SetResult(Var.RESULT_ERR_GEM_NOT_EH).Build());
                return;
            }
            else
                Pay(p, Var.SLOT_PRICETYPE, Var.SLOT_PRICE);

            float total = 0;
            for (int i = 0; i < SlotData.NUM; i++)
                total += SlotData.GetSlotData(i).m_Probability;
            double roll = m_Random.NextDouble() * total;
            int id = 0;
            while (id < SlotData.NUM - 1 && (roll -= SlotData.GetSlotData(id).m_Probability) >= 0)
                id++;
            SlotData slot = SlotData.GetSlotData(id);

            CCItem item;
            bool instead = false;
            if (slot.m_Type == Var.ITEM_TYPE_FRAGMENT)
                item = GiveFragment(p, slot.m_SubId, slot.m_Num, out instead);
            else
            {
                AddItem(p, slot.m_Type, slot.m_SubId, slot.m_Num);
                item = CCItem.CreateBuilder().SetId(slot.m_SubId).SetType(slot.m_Type).SetNum(slot.m_Num).Build();
            }
            Reply(s, ApiCode.API_SPIN_REQUEST, tid, rsp.SetResult(instead ? Var.RESULT_OK_INSTEAD : Var.RESULT_OK).SetId(id)
                .SetItem(item).SetPlayer(p.ToPlayer()).Build());
        }

        #endregion

        #region rewards

        /// <summary>
        /// The client's count is taken when it is higher; a task opens once its count reaches the
        /// table's target (an achievement's targets add up level by level, except the win streak).
        /// </summary>
        static void Progress(PlayerRecord p, int type, CCRecordItem item)
        {
            TaskState task = p.Task(type, item.Id);
            if (item.Num > task.num)
                task.num = item.Num;
            if (type == Var.TASK_TYPE_ACH)
            {
                int lv = task.state / 3;
                if (lv < 3 && task.state % 3 == 0 && task.num >= AchTarget(AchievementData.GetAchivementDataById(item.Id), lv))
                    task.state++;
            }
            else if (task.state == 0 && task.num >= DailyTaskData.GetDataById(item.Id).m_TargetNum)
            {
                task.state = 1;
            }
        }

        static int AchTarget(AchievementData data, int lv)
        {
            int[] targets = { data.m_TargetNum1, data.m_TargetNum2, data.m_TargetNum3 };
            if (data.m_Id == AchVisitId.WIN_STREAK)
                return targets[lv];
            int sum = 0;
            for (int i = 0; i <= lv; i++)
                sum += targets[i];
            return sum;
        }

        void TaskReward(Session s, long tid, CCGetTaskRewardRequest req)
        {
            PlayerRecord p = s.player;
            Progress(p, req.Type, req.Item);
            TaskState task = p.Task(req.Type, req.Item.Id);
            CCGetTaskRewardResponse.Builder rsp = CCGetTaskRewardResponse.CreateBuilder().SetType(req.Type).SetRequestItem(req.Item);
            int rewardType;
            int rewardNum;
            if (req.Type == Var.TASK_TYPE_ACH)
            {
                AchievementData data = AchievementData.GetAchivementDataById(req.Item.Id);
                int lv = task.state / 3;
                rewardType = data.m_RewardType;
                rewardNum = lv < 3 ? new int[] { data.m_RewardNum1, data.m_RewardNum2, data.m_RewardNum3 }[lv] : 0;
                if (lv >= 3)
                    rsp.SetResult((int)CCGetTaskRewardResponse.Types.RESULT.ALREADY_HAVE);
                else if (task.state % 3 != 1)
                    rsp.SetResult((int)CCGetTaskRewardResponse.Types.RESULT.REQUEST_NOT_VALID);
                else
                {
                    task.state = (lv + 1) * 3;
                    Progress(p, req.Type, req.Item);
                    AddItem(p, rewardType, 0, rewardNum);
                    rsp.SetResult((int)CCGetTaskRewardResponse.Types.RESULT.OK);
                }
            }
            else
            {
                DailyTaskData data = DailyTaskData.GetDataById(req.Item.Id);
                rewardType = data.m_RewardType;
                rewardNum = data.m_RewardNum;
                if (task.state == 2)
                    rsp.SetResult((int)CCGetTaskRewardResponse.Types.RESULT.ALREADY_HAVE);
                else if (task.state != 1)
                    rsp.SetResult((int)CCGetTaskRewardResponse.Types.RESULT.REQUEST_NOT_VALID);
                else
                {
                    task.state = 2;
                    AddItem(p, rewardType, 0, rewardNum);
                    rsp.SetResult((int)CCGetTaskRewardResponse.Types.RESULT.OK);
                }
            }
            Reply(s, ApiCode.API_GET_TASK_REWARD_REQEUST, tid, rsp.SetRewardType(rewardType).SetRewardNum(rewardNum).SetPlayer(p.ToPlayer()).Build());
        }

        /// <summary>
        /// Type 0 is the daily bonus of the day given, type 3 the free coins once their time has
        /// come; Facebook's (1) and the ad's (2) can't be had here.
        /// </summary>
        void GetReward(Session s, long tid, int type, int id)
        {
            PlayerRecord p = s.player;
            CCGetRewardResponse.Builder rsp = CCGetRewardResponse.CreateBuilder().SetType(type).SetResult(Var.RESULT_ERR_INVALID);
            if (type == Var.REWARD_TYPE_DAILYBOUNS && id >= 0 && id < BONUS_DAYS && p.dailyBonus[id] == Var.DAILYBOUNS_UNREWARD)
            {
                DailyBounsData bonus = DailyBounsData.GetDataById(id);
                p.dailyBonus[id] = Var.DAILYBOUNS_REWARDED;
                AddItem(p, bonus.m_Type, bonus.m_ItemId, bonus.m_Num);
                rsp.SetResult((int)CCGetRewardResponse.Types.RESULT.OK)
                    .SetItem(CCItem.CreateBuilder().SetId(bonus.m_ItemId).SetType(bonus.m_Type).SetNum(bonus.m_Num));
            }
            else if (type == Var.REWARD_TYPE_FREECOIN && Now() >= p.freeCoinsEndTime)
            {
                p.freeCoinsEndTime = Now() + FREE_COINS_INTERVAL;
                AddItem(p, Var.ITEM_TYPE_COIN, 0, FREE_COINS);
                rsp.SetResult((int)CCGetRewardResponse.Types.RESULT.OK)
                    .SetItem(CCItem.CreateBuilder().SetId(0).SetType(Var.ITEM_TYPE_COIN).SetNum(FREE_COINS));
            }
            Reply(s, ApiCode.API_GET_REWARD_REQUEST, tid, rsp.SetPlayer(p.ToPlayer()).Build());
        }

        #endregion

        #region rank

        /// <summary>
        /// The players held, by their winnings this week or last, in the world, the player's
        /// region and the player's league level.
        /// </summary>
        List<PlayerRecord> Board(PlayerRecord p, int type, bool last)
        {
            List<PlayerRecord> board = new List<PlayerRecord>();
            foreach (PlayerRecord r in m_Players.Values)
            {
                if (r.isAI)
                    continue;
                NewWeek(r);
                if (last && r.lastWeeklyWinnings < 0)
                    continue;
                if (type == Var.TYPE_REGION && r.region != p.region)
                    continue;
                if (type == Var.TYPE_LEAGUE_LV && r.leagueLv != p.leagueLv)
                    continue;
                board.Add(r);
            }
            board.Sort((a, b) => (last ? b.lastWeeklyWinnings.CompareTo(a.lastWeeklyWinnings) : b.weeklyWinnings.CompareTo(a.weeklyWinnings)));
            return board;
        }

        CCWeekResultItem Result(List<PlayerRecord> board)
        {
            return CCWeekResultItem.CreateBuilder().SetPlayerNum(board.Count).Build();
        }

        IEnumerable<CCWeekScoreItem> Items(List<PlayerRecord> board, bool last)
        {
            for (int i = 0; i < board.Count && i < 50; i++)
            {
                PlayerRecord r = board[i];
                yield return CCWeekScoreItem.CreateBuilder().SetUserId(r.id).SetName(r.name).SetLv(r.Lv - 1).SetRegion(r.region)
                    .SetWeeklyWinnings(last ? r.lastWeeklyWinnings : r.weeklyWinnings).SetIconId(r.iconId).Build();
            }
        }

        void Rank(Session s, long tid)
        {
            PlayerRecord p = s.player;
            CCRankResponse.Builder rsp = CCRankResponse.CreateBuilder().SetLeftTime((ThisWeek() + 1) * 7 * DAY - Now())
                .SetPrizedState(p.prizedState).SetLeagueLvChange(false);
            for (int l = 0; l < 2; l++)
            {
                bool last = l == 1;
                List<PlayerRecord> world = Board(p, Var.TYPE_WORLD, last);
                List<PlayerRecord> region = Board(p, Var.TYPE_REGION, last);
                List<PlayerRecord> league = Board(p, Var.TYPE_LEAGUE_LV, last);
                CCWeekResult result = CCWeekResult.CreateBuilder().SetWorldItem(Result(world)).SetRegionItem(Result(region)).SetLeaguelvItem(Result(league)).Build();
                CCWeekRank rank = CCWeekRank.CreateBuilder().AddRangeWorldItems(Items(world, last)).AddRangeRegionItems(Items(region, last))
                    .AddRangeLeaguelvItems(Items(league, last)).Build();
                if (last)
                    rsp.SetLastWeekResult(result).SetLastWeekRank(rank);
                else
                    rsp.SetCurWeekResult(result).SetCurWeekRank(rank);
            }
            Reply(s, ApiCode.API_RANK_REQUEST, tid, rsp.Build());
        }

        /// <summary>
        /// The first three of last week's board (with winnings) take the reward of their league
        /// level and rank once.
        /// </summary>
        void WeekRankReward(Session s, long tid, int type)
        {
            PlayerRecord p = s.player;
            NewWeek(p);
            int rank = 0;
            foreach (PlayerRecord r in Board(p, type, true))
                if (r.lastWeeklyWinnings > p.lastWeeklyWinnings)
                    rank++;
            CCGetWeekRankRewardResponse.Builder rsp = CCGetWeekRankRewardResponse.CreateBuilder().SetResult(Var.RESULT_ERR_INVALID);
            if (rank < 3 && p.lastWeeklyWinnings > 0 && (p.prizedState & type) == 0)
            {
                WeekRankRewardData data = WeekRankRewardData.GetDataById(WeekRankRewardData.GetId(p.leagueLv, type) + rank);
                p.prizedState |= type;
                AddItem(p, data.m_RewardType, 0, data.m_Reward);
                rsp.SetResult((int)CCGetWeekRankRewardResponse.Types.RESULT.OK)
                    .SetItem(CCItem.CreateBuilder().SetId(0).SetType(data.m_RewardType).SetNum(data.m_Reward));
            }
            Reply(s, ApiCode.API_GET_WEEK_RANK_REWARD_REQUEST, tid, rsp.SetPlayer(p.ToPlayer()).Build());
        }

        #endregion
    }
}
