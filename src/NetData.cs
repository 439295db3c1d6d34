/*
 * Session state for networked play. It holds three sync snapshots (new round, turn exchange,
 * resume), tournament, win and rank data, the opponent's PlayerData, room data, and state enums
 * for login, connection, matching, rematch and sync. The properties read and write the snapshots'
 * isValid flags, so callers mark a message as consumed by setting them false.
 */
using com.zenradex.proto;

public class NetData
{
    // net
    public SyncData newRoundStart_SyncData;
    public SyncData exchangeTurn_SyncData;
    public SyncData resume_SyncData;
    public TourData tourData;
    public WinData winData;
    public RankData rankData;
    public PlayerData otherPlayerData;

    public RoomMgrData roomMgrData;

    public LoginState loginState = LoginState.NONE;
    public ConnectState connectState = ConnectState.NONE;
    public MatchState matchState = MatchState.NONE;
    public ReMatchState rematchState = ReMatchState.NONE;
    public SyncState syncState = SyncState.NONE;

    public bool playOnOffline = false;
    public bool isBackConnecting = false;

    public NetData()
    {
        newRoundStart_SyncData = new SyncData();
        exchangeTurn_SyncData = new SyncData();
        resume_SyncData = new SyncData();
        tourData = new TourData();
        winData = new WinData();
        rankData = new RankData();
        otherPlayerData = new PlayerData();
        roomMgrData = new RoomMgrData();
    }

    public bool LoginSuccess
    {
        get
        {
            return loginState == LoginState.SUCCESS;
        }
    }
    public bool MatchSuccess
    {
        get
        {
            return matchState == MatchState.SUCCESS;
        }
    }

    /// <summary>
    /// Delegates to the snapshot's isValid; setting false marks it as handled.
    /// </summary>
    public bool NewRoundStartOk
    {
        get
        {
            return newRoundStart_SyncData.isValid;
        }
        set
        {
            newRoundStart_SyncData.isValid = value;
        }
    }

    public bool ExchangeTurnOk
    {
        get
        {
            return exchangeTurn_SyncData.isValid;
        }
        set
        {
            exchangeTurn_SyncData.isValid = value;
        }
    }

    public bool ResumeSyncOk
    {
        get
        {
            return resume_SyncData.isValid;
        }
        set
        {
            resume_SyncData.isValid = value;
        }
    }

    /// <summary>
    /// Resets match and rematch states and invalidates the snapshots, tour and win data. Login,
    /// connect and sync states, rank and room data are left as they are.
    /// </summary>
    public void Init()
    {

        matchState = MatchState.NONE;
        rematchState = ReMatchState.NONE;

        newRoundStart_SyncData.Init();
        exchangeTurn_SyncData.Init();
        resume_SyncData.Init();
        tourData.Init();
        winData.Init();
  
        
    }

    /// <summary>
    /// Clears the new-round and turn-exchange snapshots but keeps the resume snapshot.
    /// </summary>
    public void ClearNotSyncData()
    {
        newRoundStart_SyncData.isValid = false;
        exchangeTurn_SyncData.isValid = false;
    }
}
