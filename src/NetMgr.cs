/*
 * Runs the client's connection to the game server through one lazily created shared instance that
 * must be ticked every frame. Each frame it opens a TCP connection, logs in once the socket
 * connects, times out slow attempts and notices drops. Requests are protobuf messages built with
 * the generated builders, serialized to bytes, tagged with an integer api code and handed through
 * Request to the socket manager inherited from BaseNetMgr. Replies come back through this object's
 * own HandleMessage(NetMessage), which dispatches on api code to handlers that parse the content,
 * write into the shared GameData (poolData, netData, playerData) and refresh UI. Init must run
 * before Update or IsConnected, since both use the state machine, timers and heartbeat quality
 * manager that Init creates.
 */
using System;
using System.Net.Sockets;
using Google.ProtocolBuffers;
using com.zenradex.proto;
using MMNet;
using UnityEngine;

/// <summary>
/// Extends BaseNetMgr, which supplies the socket manager, the base Connect overload, callback
/// registration and the parameterless HandleMessage used in Update. It also implements
/// INetMessageCallback, so this object can itself receive replies through Accept and
/// HandleMessage(NetMessage).
/// </summary>
public class NetMgr:BaseNetMgr , INetMessageCallback  {

    private const int TEST = 0;
    private const int B_S1 = 1;
    private const int C_S1 = 2;
    private const int LOC = 3;
    private const int ME1 = 4;
    private const int OLD  =5;
    private const int B_S2 = 6;
    private const int C_S2 = 7;

    public const string HOST= "pool3d.server.example";

    /// <summary>
    /// Defaults to the POOL_SERVER environment variable when set, else the host name; SetLocServer
    /// and SetS1Server overwrite it with an entry from HOSTIPS, and the change applies to the next
    /// Connect.
    /// </summary>
    public string SEVER = Environment.GetEnvironmentVariable("POOL_SERVER") ?? NetMgr.HOST;
    private static string[] HOSTIPS = new string[] {"203.0.113.1","203.0.113.2","203.0.113.3","192.168.2.126" ,string.Empty, "203.0.113.5" , "203.0.113.6", "203.0.113.7"};

    private const int PORT = 5678;
    private const ProtocolType TYPE = ProtocolType.Tcp;

    /// <summary>
    /// Backing field for Instance. The constructor is public, so other instances can exist, but
    /// HandleLogin sends the login confirmation through Instance() rather than through this.
    /// </summary>
    private static NetMgr _instance;

    /// <summary>
    /// Last value of IsConnected as sampled by the check timer. It starts false, so a client that
    /// has never connected does not trigger OnDisConnect. M_IsConnected can trail the real state by
    /// up to one timer period.
    /// </summary>
    private bool m_IsConnected = false;
    /// <summary>
    /// Heartbeat-based quality tracker, created last in Init. A WORST rating makes IsConnected
    /// report false even while the socket itself still reports connected.
    /// </summary>
    private NetQualityMgrByHeartbeat m_NetQualityMgr;

    /// <summary>
    /// Seconds spent in the current connect attempt. CheckConnectTimeout adds to it and Connect
    /// resets it.
    /// </summary>
    float connectTime = 0;

    SimpleTimer m_CheckConnectTimer;

    public static bool isGooglePlusPlaying = false;

    #region fun

    public NetMgr()
    {

    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same instance on every later
    /// call.
    /// </summary>
    public static NetMgr Instance()
    {
        if (_instance == null)
        {
            _instance = new NetMgr();
        }
        return _instance;
    }

    /// <summary>
    /// The order matters mainly for m_NetQualityMgr: it is created last, and Update or IsConnected
    /// would hit a null reference before it exists. RegisterMsgCallBack(this) makes this object a
    /// receiver of server replies, so the api switch in HandleMessage(NetMessage) sees them.
    /// </summary>
    public void Init()
    {
        Init_StateMachine();
        Init_CheckConnectTimer();
        Init_GetRoomMgrStateTimer();
        Init_MsgHandle();
        RegisterMsgCallBack(this);
        m_NetQualityMgr = new NetQualityMgrByHeartbeat(this);
    }

    public void Connect(){

        // Returning while an attempt is RUNNING keeps a second call from starting an overlapping
        // connect. A SUCCESS or FAILED state lets a new attempt begin.
        if (NData.connectState == ConnectState.RUNNING) {
            return;
        }

        NData.connectState = ConnectState.RUNNING;
        // Clears any login state left from an earlier session, so Login, called from
        // ConnectSuccess, is not refused by a stale RUNNING value.
        NData.loginState = LoginState.NONE;

        // Uses whatever SEVER holds at this moment, with the fixed port and TCP. The result comes
        // back through the ConnectSuccess or ConnectFailed overrides.
        Connect (SEVER, PORT, TYPE);
        // Restarting the clock here gives each attempt its own full 12-second window in
        // CheckConnectTimeout.
        connectTime = 0;
    }

    /// <summary>
    /// Adds each frame's Time.deltaTime while a connect is running and marks the attempt FAILED
    /// once the total passes 12 seconds. For example, at 60 frames per second each frame adds about
    /// 0.0167, so the limit is crossed after roughly 720 frames. Time.deltaTime follows
    /// Time.timeScale, so the clock does not advance at a time scale of 0. Once FAILED, Connect can
    /// be called again.
    /// </summary>
    void CheckConnectTimeout(){
        if (NData.connectState == ConnectState.RUNNING) {
            connectTime += Time.deltaTime;
            if (connectTime > 12f) {
                NData.connectState = ConnectState.FAILED;
                Debug.LogError(" connect timeout ");
            }


        }
    }

    /// <summary>
    /// One pass per frame. The state machine and both timers tick first, and these timers may run
    /// CheckDisConnect and RoomMgrStateRequest. Heartbeat quality and the connect timeout follow,
    /// and the base HandleMessage processes received replies last.
    /// </summary>
    public void Update(){

        m_NetStateMachine.Update();
        m_CheckConnectTimer.Update();
        m_GetRoomMgrStateTimer.Update ();

        m_NetQualityMgr.Update ();

        CheckConnectTimeout ();
        HandleMessage ();
    }

    /// <summary>
    /// Called by the base class when the socket connects. The heartbeat check is reset before the
    /// state becomes SUCCESS, so quality measured before the connection does not count. Login is
    /// then sent at once, without waiting for the next frame.
    /// </summary>
    public override void ConnectSuccess(){

        Debug.Log(" **** connect success start login ****");

        m_NetQualityMgr.ResetCheck ();
        NData.connectState = ConnectState.SUCCESS;
        Login ();
    }

    public override void ConnectFailed(){
		
		// FAILED also makes IsConnected return false and allows Connect to start a fresh attempt.
		NData.connectState = ConnectState.FAILED;

    }

    public void LoginSuccess(){
        NData.loginState = LoginState.SUCCESS;
    }

    public void LoginFailed(){
        NData.loginState =LoginState.FAILED;
    }
		
    public bool IsLoginSuccessed(){
        return NData.loginState == LoginState.SUCCESS;
    }

    /// <summary>
    /// Enters the login state and stores the delegate in Callback_LoginSuccess for the state
    /// machine's states to read.
    /// </summary>
    public void StartLogin(NetState_Callback callback){
        ChangeNetState (g_State_Login);
        Callback_LoginSuccess = callback;
    }

    /// <summary>
    /// The reconnect state is chosen by whether a match is in progress. The delegate goes into
    /// Callback_ConnectSucess, replacing any earlier one.
    /// </summary>
    public void StartReconnect(bool inPvp, NetState_Callback callback){

        if (!inPvp) {
            ChangeNetState(g_State_Reconnect_NotInPvp);
        } else {
            ChangeNetState(g_State_Reconnect_InPvp);
        }
        Callback_ConnectSucess = callback;
    }

    public void StartSyncData(){
        NData.syncState = SyncState.RUNNING;
    }

    public void SyncSuccess(){
        NData.syncState = SyncState.SUCCESS;
    }

    public void SyncFaild(){
        NData.syncState = SyncState.FAILED;
    }

    #endregion

    #region

    /// <summary>
    /// A repeating timer, constructed with 1 as its interval argument, that runs CheckDisConnect on
    /// each tick. The handler is attached before Restart, so the first tick after starting already
    /// reaches it.
    /// </summary>
    public void Init_CheckConnectTimer(){

        m_CheckConnectTimer = new SimpleTimer (1, true);
        m_CheckConnectTimer.Init ();
        m_CheckConnectTimer.OnTime += CheckDisConnect;
        m_CheckConnectTimer.Restart (false);
    }

    /// <summary>
    /// Edge detection: OnDisConnect fires only on a true-to-false change, so a lasting outage is
    /// reported once rather than on every tick. For example, samples of true, true, false, false
    /// call it once, at the third tick. Storing the new value after the comparison is what makes
    /// the next tick compare against this one.
    /// </summary>
    void CheckDisConnect(){
        bool isConnected = IsConnected ();
        if (m_IsConnected && !isConnected) {
            OnDisConnect ();
        }

        m_IsConnected = isConnected;
    }

    public void OnDisConnect(){

        // Passes the drop to whichever scene controller is current, so each scene handles it in
        // its own way.
        GameMgr.Instance ().M_CurSceneCtr.OnDisConnect ();
    }

    public bool IsConnected(){
        // Connected requires three things at once: the last attempt did not fail, heartbeat
        // quality is not WORST, and the base socket check _IsConnected passes. Because &&
        // short-circuits, the socket check runs only when the first two hold.
        bool is_connected = NData.connectState != ConnectState.FAILED &&
                            m_NetQualityMgr.M_NetQualityState != NetQualityState.WORST &&
                            _IsConnected ();

        if (!is_connected) {
            // Any failed check clears the login state. IsLoginSuccessed then turns false as soon
            // as a drop is seen, and a later Login is not refused by its RUNNING guard.
            NData.loginState = LoginState.NONE;
        }

        return is_connected;
    }

    public bool M_IsConnected{
        get{
            return m_IsConnected;
        }
    }

    public bool M_IsDisConnected{
        get{
            return !m_IsConnected;
        }
    }

    public NetQualityMgrByHeartbeat M_NetQualityMgr{
        get{
            return m_NetQualityMgr;
        }
    }

    /// <summary>
    /// Chooses the message by whether the platform reports network access. Without it the player is
    /// told to check the network; with it the message blames the service. The initial value matches
    /// the first branch and is overwritten on either path.
    /// </summary>
    public string GetDisConnectReason(){

        string reason = "Unable to connect server, please check the network!";
        if (!Platform.isNetAvaliable ()) {
            reason = "Unable to connect server, please check the network!";
        } else {
            reason = "The current services are not available!";
        }

        return reason;
    }

    #endregion

    #region

    public bool IsNetState_Handling{
        get{
            // True while the state machine holds a current state, meaning a state set through
            // ChangeNetState or SetNetState has not been cleared.
            return m_NetStateMachine.CurState != null;
        }
    }

    public void Init_StateMachine(){
        m_NetStateMachine = new MStateMachine.StateMachine<NetMgr> ();
        // Binds the machine to this NetMgr as its owner and leaves the remaining three Init
        // arguments null.
        m_NetStateMachine.Init (this,null,null,null);
    }

    /// <summary>
    /// This method and SetNetState do nothing, rather than throw, when Init_StateMachine has not
    /// run yet.
    /// </summary>
    public void ChangeNetState( MStateMachine.State<NetMgr> state ){
        if (m_NetStateMachine != null) {
            m_NetStateMachine.ChangeState (state);
        }
    }

    public void SetNetState( MStateMachine.State<NetMgr> state ){
        if (m_NetStateMachine != null) {
            m_NetStateMachine.SetState (state);
        }
    }

    public delegate void NetState_Callback();

    /// <summary>
    /// Both delegates are assigned with =, not +=, so each StartLogin or StartReconnect call
    /// replaces the previous callback instead of adding to it.
    /// </summary>
    public NetState_Callback Callback_LoginSuccess;
    public NetState_Callback Callback_ConnectSucess;

    MStateMachine.StateMachine<NetMgr> m_NetStateMachine;

    /// <summary>
    /// These states are static, so every NetMgr instance shares the same state objects and any data
    /// they keep.
    /// </summary>
    public static NetState_Login g_State_Login = new NetState_Login();
    public static NetState_Reconnect_InPvp g_State_Reconnect_InPvp = new NetState_Reconnect_InPvp();
    public static NetState_Reconnect_NotInPvp g_State_Reconnect_NotInPvp = new NetState_Reconnect_NotInPvp();
    public static NetState_Sync_InPvp g_State_Sync_InPvp = new NetState_Sync_InPvp();

    #endregion

    #region SimpleTimer_GetRoomMgrState
    SimpleTimer m_GetRoomMgrStateTimer;

    void Init_GetRoomMgrStateTimer(){
        // The configured value is divided by 1000.0f, so a value of 5000 gives the timer 5.0. Each
        // tick sends RoomMgrStateRequest, polling the room manager state for as long as Update
        // runs.
        m_GetRoomMgrStateTimer = new SimpleTimer (Var.TIME_GET_ROOMMGR_STATE/1000.0f, true);
        m_GetRoomMgrStateTimer.OnTime+= RoomMgrStateRequest;
        m_GetRoomMgrStateTimer.Init ();
        m_GetRoomMgrStateTimer.Restart (false);
    }
    #endregion

    #region

    public bool LogNetConnectState(int apiCode){
        return true;
    }

    /// <summary>
    /// Logs the api code and returns the socket manager's Connected flag. HeartbeatRequest relies
    /// on it to send nothing while the socket is down.
    /// </summary>
    public bool CheckNetConnect(int apiCode){
        Debug.Log ("[NetMgr] : net is connected=" + m_NetSocketMgr.Connected + " api="+apiCode);
        if (!m_NetSocketMgr.Connected) {
            return false;
        }
        return true;
    }

    public bool CheckLogined(){
        // Reads the LoginSuccess property of netData, whereas IsLoginSuccessed compares
        // NData.loginState directly.
        return GameData.Instance().netData.LoginSuccess;
    }

    public void SetLocServer(){
        SEVER = HOSTIPS [3];
    }

    public void SetS1Server(){
        SEVER = HOSTIPS [1];
    }

    #endregion

    #region request
    /// <summary>
    /// Copies the arguments into a RequestMessage and hands it to the socket manager; quiet,
    /// handle_time_out and time_out are passed through unchanged. Throughout this class the
    /// transaction id is a millisecond timestamp. time_out is 1000 for login, login confirm and
    /// heartbeat, 15000 for Match and 0 everywhere else. Match is the only caller that sets
    /// handle_time_out and quiet to true.
    /// </summary>
    public void Request(bool handle_time_out ,bool quiet, long transaction_id,int api, byte[] content, int time_out){

        RequestMessage requestMsg = new RequestMessage ();
        requestMsg.api = api;
        requestMsg.quiet = quiet;
        requestMsg.content = content;
        requestMsg.transaction_id = transaction_id;
        requestMsg.handle_time_out = handle_time_out;
        requestMsg.time_time_out = time_out;

        m_NetSocketMgr.Send (requestMsg);
    }

    /// <summary>
    /// Holds the last heartbeat message built; only its serialized bytes are sent.
    /// </summary>
    CCHeartbeatRequest m_CCHbtRqst;
    public void HeartbeatRequest(){

        if (CheckNetConnect(23) == false) {
            return;
        }

        // The local clock supplies both the request time and the transaction id. HandleHeartBeat
        // passes the RequestTime from the reply back to the quality manager.
        long tick = TimeUtil.CurrentTimeMills ();
        m_CCHbtRqst = CCHeartbeatRequest.CreateBuilder ().SetRequestTime (tick).Build ();
        Request (false, false, tick, 23, m_CCHbtRqst.ToByteArray (), 1000);
    }

    public void Login(){

        Debug.LogError(" **** login");
        // Sends at most one login per attempt: while loginState is RUNNING, further calls return
        // at once. The state leaves RUNNING through LoginSuccess, LoginFailed or a failed
        // IsConnected check.
        if (NData.loginState == LoginState.RUNNING) {
            return;
        }

        if (LogNetConnectState(1)==false) {
            return;
        }

        NData.loginState = LoginState.RUNNING;

        // Uses the local clock because the gap to server time is only updated from the login reply
        // in HandleLogin. Later requests use CurrentTimeMills_Server instead.
        long tick = TimeUtil.CurrentTimeMills ();

        // The type field is 1 when GameData reports that it created the UUID, and 0 otherwise.
        int has_new_player = GameData.Instance ().IsCreateUUID () ? 1 : 0;
        string uuid = GameData.Instance ().GetUUID ();
        string token = GameData.Instance ().playerData.token;

        Debug.LogError (" uuid=" + uuid);

        CCLoginRequest login = CCLoginRequest.CreateBuilder ().SetUserId (uuid).SetClientVersion ( VersionMgr.CLIENT_VERSION ).SetType (has_new_player).SetToken(token).Build ();
        Request (false, false, tick, 1, login.ToByteArray (), 1000);

        // Recorded after the send. HandleLogin sets TimeUtil.endTime when a successful reply
        // arrives, so the two bracket the login round trip.
        TimeUtil.startTime = tick;
    }

    /// <summary>
    /// HandleLogin sends this when the reply's token state is 1, right after storing the new token
    /// and updating the time gap. That is why it can already use server time here. The id and token
    /// are read from playerData at call time.
    /// </summary>
    public void LoginCofrim(){

        if (LogNetConnectState(1)==false) {
            return;
        }

        string id =  GameData.Instance ().playerData.id;
        string token = GameData.Instance ().playerData.token;

        CCLoginConfirmRequest request = CCLoginConfirmRequest.CreateBuilder ().SetUserId(id).SetToken(token).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server(), 500, request.ToByteArray (), 1000);

    }

    public void Match(){

        // matchState becomes RUNNING before the guards. A missing uid therefore leaves it RUNNING
        // with nothing sent, and only HandleMatch sets SUCCESS or FAILED.
        GameData.Instance ().netData.matchState = MatchState.RUNNING;

        if (LogNetConnectState(2)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        // As in most request methods below, a missing pool uid stops the request silently instead
        // of sending an empty id.
        if (NetUtils.isNull (uid)) {
            return;
        }

        int contest_type = GameData.Instance ().poolData.contestType;
        Debug.Log (" match contestType=" + contest_type);

        CCMatchRequest rqst = CCMatchRequest.CreateBuilder ().SetUserId(uid).SetContestType(contest_type).Build ();
        // The only request sent with handle_time_out and quiet set, and with the long 15000
        // timeout, since a match search can take a while to answer.
        Request (true, true, TimeUtil.CurrentTimeMills_Server (), 2, rqst.ToByteArray (), 15000);
    }

    public void MatchQuit(){

        if (LogNetConnectState(11)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        int contest_type = GameData.Instance ().poolData.contestType;
        // Sends the same user id and contest type fields that Match sends.
        CCMatchQuitRequest rqst = CCMatchQuitRequest.CreateBuilder ().SetUserId(uid).SetContestType(contest_type).Build ();

        Request(false, false, TimeUtil.CurrentTimeMills_Server(), 11, rqst.ToByteArray(), 0);

    }

    public void Leave(int type){
        
        if (LogNetConnectState(4)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        // type is forwarded unchanged as the leave type.
        CCLeaveRoomRequest leave = CCLeaveRoomRequest.CreateBuilder ().SetUserId (uid).SetType (type).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 4, leave.ToByteArray (), 0);

    }

    public void Win(int win){

        if (LogNetConnectState(5)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        // Carries the win value as given; the builder variable named leave holds a CCWinRequest.
        CCWinRequest leave = CCWinRequest.CreateBuilder ().SetUserId (uid).SetWin(win).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 5, leave.ToByteArray (), 0);
    }

    public void Pvp(int type, int round_state,  float aimPx, float aimPy, float strength, float aimAngle, PoolBall[] balls){
        // Convenience overload: camp, pitch, yaw, shootId and foul become -1 and isAI becomes
        // false.
        Pvp (type, round_state, aimPx, aimPy, strength, aimAngle, balls, -1, -1, -1, -1, -1, false);
    }

    public void Pvp(int type, int round_state,  float aimPx, float aimPy, float strength, float aimAngle, PoolBall[] balls, int camp, float idealPitch, float idealYaw, int shootId, int foul , bool isAI){

        Debug.Log(" isai=" + GameData.Instance ().poolData.isOpponentAI);
        // Against an AI opponent nothing is sent at all, whatever the type, so AI games stay
        // entirely local.
        if(GameData.Instance ().poolData.isOpponentAI){

            Debug.Log(" ****************** pvp return : type="+type);
            return;
        }

        if (LogNetConnectState(3)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        string oppoId = GameData.Instance ().poolData.opponentData.id;

        // A missing opponent id is sent as an empty string rather than stopping the request. The
        // two-argument Pvp overload returns instead.
        if (oppoId == null) {
            oppoId = string.Empty;
        }

        // potBallCount is always -1 for this request; ExchangeTurn and NewRoundStart are the
        // callers that pass a real count.
        CCGameData gameData = Create_CCGameData(aimPx, aimPy, strength, aimAngle, balls, camp, idealPitch, idealYaw, shootId, foul, -1, isAI);
        CCPVPRequest rqst = CCPVPRequest.CreateBuilder ().SetUserId(uid).SetOppoId(oppoId).SetType(type).SetRoundState(round_state).SetData(gameData).Build ();

        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 3, rqst.ToByteArray (), 0);
    }

    /// <summary>
    /// Sends a small game-data message carrying a single value chosen by type, with no round state
    /// and no balls. Unlike the other Pvp overload, it also requires an opponent id.
    /// </summary>
    public void Pvp(int type, int value){
        if (LogNetConnectState(3)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;
        if (NetUtils.isNull (uid)) {
            return;
        }

        string oppoId = GameData.Instance ().poolData.opponentData.id;
        if (NetUtils.isNull (oppoId)) {
            return;
        }

        CCGameData.Builder builder = CCGameData.CreateBuilder ();

        // Type 30 stores value as the stick index and 32 as the target pocket id. Type 31, and any
        // other type, sends empty game data and drops value.
        switch (type) {
            case 30:
                builder.SetStickIndex (value);
                break;
            case 31:
                break;
            case 32:
                builder.SetTargetPocketId (value);
                break;
            default:
                break;
        }

        CCGameData gameData = builder.Build ();

        CCPVPRequest rqst = CCPVPRequest.CreateBuilder ().SetUserId(uid).SetOppoId(oppoId).SetType(type).SetData(gameData).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 3, rqst.ToByteArray (), 0);
    }


    /// <summary>
    /// Sends under api 10, while the inner CCPVPRequest always has type 5. For example, Shoot(2,
    /// ...) produces a PVP request with type 5 and round state 2.
    /// </summary>
    public void Shoot(int round_state,  float aimPx, float aimPy, float strength, float aimAngle, PoolBall[] balls, int shootId, int foul, bool isAI){

        if (LogNetConnectState(10)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        string oppoId = GameData.Instance ().poolData.opponentData.id;

        if (oppoId == null) {
            oppoId = string.Empty;
        }

        // Camp, pitch, yaw and potBallCount go out as -1; aim, strength, shootId, foul and isAI
        // carry real values.
        CCGameData gameData = Create_CCGameData(aimPx, aimPy, strength, aimAngle, balls, -1, -1, -1, shootId, foul,-1, isAI);
        CCPVPRequest rqst = CCPVPRequest.CreateBuilder ().SetUserId(uid).SetOppoId(oppoId).SetType(5).SetRoundState(round_state).SetData(gameData).Build ();

        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 10, rqst.ToByteArray (), 0);
    }

    /// <summary>
    /// Every scalar field is set, even when a caller passes -1, so the receiver gets -1 as an
    /// actual value rather than an absent field. For example, ExchangeTurn passes -1 for aimPx,
    /// aimPy, strength, aimAngle, pitch and yaw, and real values for camp, shootId, foul and
    /// potBallCount.
    /// </summary>
    CCGameData Create_CCGameData(float aimPx, float aimPy, float strength, float aimAngle, PoolBall[] balls, int camp, float idealPitch, float idealYaw, int shootId, int foul, int potBallCount, bool isAI){

        CCGameData.Builder builder = CCGameData.CreateBuilder ();
        builder.SetStrength (strength).SetAimPx (aimPx).SetAimPy (aimPy).SetAimAngle (aimAngle)
            .SetCamp(camp).SetIdealPitch(idealPitch).SetIdealYaw(idealYaw).SetShootId(shootId).SetFoul(foul).SetPotBallCount(potBallCount).SetIsAI(isAI);

        int i = 0;
        // A null array gives a count of 0, so the loop body never runs and the message has an
        // empty ball list. Otherwise balls are added in array order.
        for (int c = balls == null ? 0 : balls.Length; i < c; i++) {
            CCBall.Builder subBuilder = CCBall.CreateBuilder ();
            subBuilder.SetBallId (balls [i].id);
            subBuilder.SetPosX (balls [i].x);
            subBuilder.SetPosY (balls [i].y);
            subBuilder.SetIsAvailable (balls [i].isAvailable);
            // Visibility comes from the IsVisible() method, while id, position and availability
            // are read as fields.
            subBuilder.SetIsVisible (balls [i].IsVisible());
            builder.AddBallPos (subBuilder.Build ());
        }

        CCGameData gameData = builder.Build ();
        return gameData;
    }

    public void Camp(int camp){
        if (LogNetConnectState(9)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        Debug.LogError (" camp=" + camp);
        // The message holds only the user id and the chosen camp.
        CCCampRequest exchange =  CCCampRequest.CreateBuilder ().SetUserId(uid).SetCamp(camp).BuildPartial ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 9,exchange.ToByteArray(),0);

    }

    /// <summary>
    /// Sends a board snapshot without aim data: ball positions, camp, shooter id, foul, potted
    /// count and the AI flag.
    /// </summary>
    public void ExchangeTurn(PoolBall[] balls, int camp, int shootId, int foul , int potBallCount, bool isAI){

        if (LogNetConnectState(6)==false) {
            return;
        }
        
        string uid = GameData.Instance ().poolData.uId;
        
        if (NetUtils.isNull (uid)) {
            return;
        }

        CCGameData gameData = Create_CCGameData(-1,-1,-1,-1, balls, camp,-1,-1,shootId, foul,potBallCount, isAI);
        CCExchangeTurnRequest exchange =  CCExchangeTurnRequest.CreateBuilder ().SetUserId(uid).SetData(gameData).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 6,exchange.ToByteArray(),0);
        DebuggerUtil.Log ("[NetMgr]:  exchangeturn requst ******");
    }

    /// <summary>
    /// Same game-data layout as ExchangeTurn, wrapped in a CCNewRoundStartRequest and sent under
    /// api 20.
    /// </summary>
    public void NewRoundStart(PoolBall[] balls, int camp, int shootId, int foul, int potBallCount, bool isAI){

        if (LogNetConnectState(20)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        CCGameData gameData = Create_CCGameData(-1,-1,-1,-1, balls, camp, -1, -1, shootId, foul, potBallCount, isAI);
        CCNewRoundStartRequest newround =  CCNewRoundStartRequest.CreateBuilder ().SetUserId(uid).SetData(gameData).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 20 ,newround.ToByteArray(),0);
        DebuggerUtil.Log ("[NetMgr]:  StartNewRound requst ******");
    }

    public void Rematch(){
        
        // Both states become RUNNING before any guard, so a missing uid or opponent id leaves them
        // RUNNING with nothing sent. The numbered log lines show how far the method got.
        GameData.Instance ().netData.matchState = MatchState.RUNNING;
        GameData.Instance ().netData.rematchState = ReMatchState.RUNNING;

        if (LogNetConnectState(7)==false) {
            return;
        }

        Debug.Log (" on rematch 111");

        string uid = GameData.Instance ().poolData.uId;
        if (NetUtils.isNull (uid)) {
            return;
        }

        Debug.Log (" on rematch 222");

        string oppoId = GameData.Instance ().poolData.opponentData.id;
        if (NetUtils.isNull (oppoId)) {
            return;
        }
        
        Debug.Log (" on rematch 333");

        CCReMatchRequest rematch =  CCReMatchRequest.CreateBuilder ().SetUserId(uid).SetOppoId(oppoId).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 7,rematch.ToByteArray(),0);

        Debug.Log (" on rematch");
    }

    public void AcceptChallenge(bool is_accept){
        if (LogNetConnectState(7)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;
        if (NetUtils.isNull (uid)) {
            return;
        }
        // is_accept is sent as given, under api 8.
        CCAcceptRequest exchange =  CCAcceptRequest.CreateBuilder ().SetUserId(uid).SetIsAccept(is_accept).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 8,exchange.ToByteArray(),0);
    }
    public void Sync(PoolBall[] balls, int camp, int shootId, int foul){

        if (LogNetConnectState(19)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        // Snapshot with aim values at -1, potBallCount at -1 and isAI false, whatever the game's
        // actual AI setting.
        CCGameData gameData = Create_CCGameData(-1,-1,-1,-1, balls, camp, -1, -1, shootId, foul, -1, false);
        CCSyncRequest exchange =  CCSyncRequest.CreateBuilder ().SetUserId(uid).SetData(gameData).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 19,exchange.ToByteArray(),0);

    }

    public void ChangeCue(int index){

        if (LogNetConnectState(14)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        // ChangeCue, ChangeTable and ChangeIconRequest all send CCUpdatePlayerRequest with an
        // index. Only the api code (14 here, 46 for tables, 13 for icons) tells them apart.
        CCUpdatePlayerRequest changeCue = CCUpdatePlayerRequest.CreateBuilder ().SetUserId (uid).SetIndex (index).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 14, changeCue.ToByteArray (), 0);

    }

    public void ChangeTable(int index){
        if (LogNetConnectState(46)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        CCUpdatePlayerRequest changeTable = CCUpdatePlayerRequest.CreateBuilder ().SetUserId (uid).SetIndex (index).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 46, changeTable.ToByteArray (), 0);
    }

    public void GetPlayerData(string id, int type, string name){

        if (LogNetConnectState(30)==false) {
            return;
        }

        // id is the player being looked up, so only that id is checked, not the local uid.
        // HandleGetPlayerData stores the reply by its Type: 0 updates self data, 1 the opponent, 2
        // netData.otherPlayerData.
        if (NetUtils.isNull (id)) {
            return;
        }

        CCGetPlayerDataRequeset rqst = CCGetPlayerDataRequeset.CreateBuilder ().SetUserId (id).SetType (type).SetName (name).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 30, rqst.ToByteArray (), 0);
    }


    public void BuyItem(int id, int type, int num, string package_name, string product_id, string token, string payload){
        // Foreground purchase: isBackground is false.
        BuyItem (id, type, num, package_name, product_id, token, payload, false);
    }

    public void BuyItem(int id, int type, int num, string package_name, string product_id, string token, string payload,
        bool isBackground){

        if (LogNetConnectState(30)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        // Store purchase details are forwarded unchanged alongside the item id, type and quantity.
        // The reply arrives as api 112 in HandleBuyItemResponse.
        CCBuyItemRequest rqst = CCBuyItemRequest.CreateBuilder ()
            .SetUserId (uid)
            .SetId (id)
            .SetType (type)
            .SetNum (num)
            .SetPackageName(package_name)
            .SetProductId(product_id)
            .SetToken(token)
            .SetPayload(payload)
            .SetIsBackground(isBackground)
            .Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 12, rqst.ToByteArray (), 0);

    }


    /// <summary>
    /// Together with HandleOnlineResponse this forms a loop: each 301 reply triggers another
    /// request. The exchange keeps going for as long as the server keeps answering.
    /// </summary>
    public void OnlineRequest(){
        if (LogNetConnectState(31)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        CCOnLineRequest rqst = CCOnLineRequest.CreateBuilder ().SetUserId (uid).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 31, rqst.ToByteArray (), 0);
    }

    public void UploadTaskData(int id, int num, int state, int type){
        if (LogNetConnectState(33)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;
        
        if (NetUtils.isNull (uid)) {
            return;
        }

        // UploadTaskData and GetTaskReward both wrap id, num and state in a CCRecordItem. They
        // differ only in the outer request type and api code (33 and 34).
        CCRecordItem item = CCRecordItem.CreateBuilder ().SetId (id).SetNum (num).SetState (state).Build ();
        CCUploadTaskDataRequest rqst = CCUploadTaskDataRequest.CreateBuilder ().SetUserId (uid).SetItem(item).SetType(type).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 33, rqst.ToByteArray (), 0);

        Debug.Log(" ----------- upload task data id=" + id + " num=" + num + "+ type=" + type);
    }

    public void GetTaskReward(int id, int num, int state, int type){
        if (LogNetConnectState(34)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;
        
        if (NetUtils.isNull (uid)) {
            return;
        }

        CCRecordItem item = CCRecordItem.CreateBuilder ().SetId (id).SetNum (num).SetState (state).Build ();
        CCGetTaskRewardRequest rqst = CCGetTaskRewardRequest.CreateBuilder ().SetUserId (uid).SetItem(item).SetType(type).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 34, rqst.ToByteArray (), 0);
    }

    public void OpenBox(int id){
        if (LogNetConnectState(35)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;
        
        if (NetUtils.isNull (uid)) {
            return;
        }

        CCOpenBoxRequest rqst = CCOpenBoxRequest.CreateBuilder ().SetUserId (uid).SetBoxId(id).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 35, rqst.ToByteArray (), 0);
    }

    public void ComposeCue(int id){
        if (LogNetConnectState(36)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;
        
        if (NetUtils.isNull (uid)) {
            return;
        }

        CCComposeCueRequest rqst = CCComposeCueRequest.CreateBuilder ().SetUserId (uid).SetCueId(id).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 36, rqst.ToByteArray (), 0);
    }

    public void SpinRequest(int type){
        if (LogNetConnectState(37)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;
        
        if (NetUtils.isNull (uid)) {
            return;
        }

        // type is forwarded as the spin type; HandleSpinResponse handles the 307 reply.
        CCSpinRequest rqst = CCSpinRequest.CreateBuilder ().SetUserId (uid).SetType(type).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 37, rqst.ToByteArray (), 0);

    }

    public void RankRequest(){
        if (LogNetConnectState(38)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;
        
        if (NetUtils.isNull (uid)) {
            return;
        }

        CCRankRequset rqst = CCRankRequset.CreateBuilder ().SetUserId (uid).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 38, rqst.ToByteArray (), 0);
    }

    public void WeekRankRewardRequest(int type){
        if (LogNetConnectState(39)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;

        if (NetUtils.isNull (uid)) {
            return;
        }

        // type is forwarded unchanged; the reply is handled by HandleGetRankRewardResponse as api
        // 309.
        CCGetWeekRankRewardRequest rqst = CCGetWeekRankRewardRequest.CreateBuilder().SetUserId(uid).SetType(type).Build();
        Request(false, false, TimeUtil.CurrentTimeMills_Server(), 39, rqst.ToByteArray(), 0);
    }

    public void GetRewardRequest(int type, int id){
        if (LogNetConnectState(40)==false) {
            return;
        }

        string uid = GameData.Instance ().poolData.uId;
        
        if (NetUtils.isNull (uid)) {
            return;
        }

        CCGetRewardReqest rqst = CCGetRewardReqest.CreateBuilder ().SetUserId (uid).SetType (type).SetId (id).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 40, rqst.ToByteArray (), 0);
    }

    public void FacebookLink(string facebookId, string facebookToken){
        if (LogNetConnectState(41)==false) {
            return;
        }

        CCFacebookLinkRequest rqst = CCFacebookLinkRequest.CreateBuilder ().SetFacebookId (facebookId).SetFacebookToken (facebookToken).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 41, rqst.ToByteArray (), 0);
    }

    public void FacebookUnlink(string facebookId, string facebookToken){
        if (LogNetConnectState(42)==false) {
            return;
        }

        CCFacebookUnlinkRequest rqst = CCFacebookUnlinkRequest.CreateBuilder ().SetFacebookId (facebookId).SetFacebookToken (facebookToken).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 42, rqst.ToByteArray (), 0);
    }

    public void ChatRequest(int id, int packId){

        // The only request also gated on client and server version compatibility. An incompatible
        // version drops it without any message.
        if (!VersionMgr.CheckVersionCompatibilty ()) {
            return;
        }

        if (LogNetConnectState(18)==false) {
            return;
        }

        CCChatRequest rqst = CCChatRequest.CreateBuilder ().SetId (id).SetPackId (packId).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 18, rqst.ToByteArray (), 0);
        Debug.Log (" chat request");
    }

    public void CueChargeRequest(int cueId, int operateType){
        if (LogNetConnectState(44)==false) {
            return;
        }

        CCCueChargeRequest rqst = CCCueChargeRequest.CreateBuilder ().SetCueId (cueId).SetOperateType(operateType).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 44, rqst.ToByteArray (), 0);
    }

    public void LimitedTimeRestartRequest(){
        if (LogNetConnectState(45)==false) {
            return;
        }
        // The id is always 0. On a zero result, HandleLimitedTimeRestartResponse stores the
        // restart time.
        CCLimitedTimeRestartRequest rqst = CCLimitedTimeRestartRequest.CreateBuilder().SetId(0).Build();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 45, rqst.ToByteArray (), 0);
    }

    public void ChangeNameRequest(string name){
        if (LogNetConnectState(15)==false) {
            return;
        }

        // Uses playerData.id without the null check that the poolData.uId requests apply.
        string id =  GameData.Instance ().playerData.id;
        CCChangeUserNameRequest request = CCChangeUserNameRequest.CreateBuilder().SetUserId(id).SetUserName(name).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 15, request.ToByteArray (), 0);
    }

    public void ChangeIconRequest(int iconId)
    {
        if (LogNetConnectState(13) == false)
        {
            return;
        }
        
        string id = GameData.Instance().playerData.id;
        CCUpdatePlayerRequest request = CCUpdatePlayerRequest.CreateBuilder().SetUserId(id).SetIndex(iconId).Build();
        Request(false, false, TimeUtil.CurrentTimeMills_Server(), 13, request.ToByteArray(), 0);
    }

    /// <summary>
    /// Also the tick handler of m_GetRoomMgrStateTimer, so it runs periodically. The type is always
    /// 0.
    /// </summary>
    public void RoomMgrStateRequest(){
        if (LogNetConnectState(47)==false) {
            return;
        }

        int type = 0;
        CCRoomMgrStateRequest rqst = CCRoomMgrStateRequest.CreateBuilder ().SetType(type).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 47, rqst.ToByteArray (), 0);
    }

    public void UpdateIpRequest(){
        if (LogNetConnectState(48)==false) {
            return;
        }
        
        int type = 0;
        // Sends Platform.IP. HandleUpdateIp only sets Platform.HandledIP and never reads the reply
        // content.
        string ip = Platform.IP;
        CCUpdateIpRequest rqst = CCUpdateIpRequest.CreateBuilder ().SetIp(ip).SetType(type).Build ();
        Request (false, false, TimeUtil.CurrentTimeMills_Server (), 48, rqst.ToByteArray (), 0);
    }

    #endregion

    #region message_callback

    /// <summary>
    /// Three handler objects, created once in Init_MsgHandle and reused. The SetNetMsgCallback
    /// methods switch the active one through the base SetMsgCallback, while this object stays
    /// registered through RegisterMsgCallBack.
    /// </summary>
    INetMessageCallback msgHandle_LoadingScene;
    INetMessageCallback msgHandle_PlayScene;
    INetMessageCallback msgHandle_MenuScene;

    public void Init_MsgHandle(){
        msgHandle_LoadingScene = new NeMsgHandle_LoadingScene ();
        msgHandle_PlayScene = new NetMsgHandle_PlayScene ();
        msgHandle_MenuScene = new NetMsgHandle_MenuScene ();
    }
    public void SetNetMsgCallback_LoadingScene(){
        SetMsgCallback (msgHandle_LoadingScene);
    }

    public void SetNetMsgCallback_PlayScene(){
        SetMsgCallback (msgHandle_PlayScene);
    }

    public void SetNetMsgCallback_MenuScene(){
        SetMsgCallback (msgHandle_MenuScene);
    }

    public bool Accept(int api){
        // Accepts every api, so HandleMessage sees all replies and ignores unknown codes in its
        // default branch.
        return true;
    }

    /// <summary>
    /// Routes replies by api code to handlers that parse responseMsg.content with the matching
    /// response type. Their return values are discarded here.
    /// </summary>
    public void HandleMessage(MMNet.NetMessage responseMsg){

        switch (responseMsg.api) {

            case 101:
                HandleLogin (responseMsg);
                break;
            case 123:
                HandleHeartBeat (responseMsg);
                break;
            case 220:
                HandleTourRoomState (responseMsg);
                break;
            case 300:
                HandleGetPlayerData (responseMsg);
                break;
            case 112:
                HandleBuyItemResponse (responseMsg);
                break;
            case 301:
                HandleOnlineResponse (responseMsg);
                break;
            case 302:
                HandleOppoNetStateResponse (responseMsg);
                break;
            case 305:
                HandleOpenBoxResponse (responseMsg);
                break;
            case 306:
                HandleComposeCueResponse (responseMsg);
                break;
            case 307:
                HandleSpinResponse (responseMsg);
                break;
            case 308:
                HandleRankResponse (responseMsg);
                break;
            case 309:
                HandleGetRankRewardResponse (responseMsg);
                break;
            case 344:
                HandleCueChargeResponse (responseMsg);
                break;
            case 345:
                HandleLimitedTimeRestartResponse (responseMsg);
                break;
            case 347:
                HandleRoomMgrStateResponse (responseMsg);
                break;
            case 102:
                HandleMatch(responseMsg);
                break;
            case 348:
                HandleUpdateIp(responseMsg);
                break;
            default:
                break;
        }
    }

    bool CheckError(CCStatus status){

		// Returns true, after logging the reason, only when the status equals Var.STATUS_ERROR;
		// callers treat false as success. Several handlers test a Result field instead and never
		// call this.
		if (status.Status == Var.STATUS_ERROR) {
			string errReason = status.ErrorReason;
            DebuggerUtil.Log("[NetMgr]:  check error!" + errReason);
            return true;
        }
        return false;
	}

    #endregion

    #region HandleMessageFunc

    object HandleLogin(NetMessage responseMsg){
      
        PoolData poolData = GameData.Instance().poolData;

        CCLoginResponse rsp = CCLoginResponse.ParseFrom (responseMsg.content);
        CCStatus status = rsp.Status;

        // Only a non-error status touches timing, version, token or player data; an error just
        // marks the login FAILED.
        if (!CheckError (status)) {
            TimeUtil.endTime = TimeUtil.CurrentTimeMills ();
            // Updates the gap between local and server time from the server timestamp. Every
            // CurrentTimeMills_Server value after this point depends on it, including the one
            // LoginCofrim uses.
            TimeUtil.UpdateTimeGapMills (rsp.CurrTimestamp);
            Var.version_state = rsp.VersionState;
            Var.token_state = rsp.TokenState;
            VersionMgr.SERVER_VERSION = rsp.ServerVersion;

            Debug.LogError(" handle login: token_state=" + rsp.TokenState + " server_version=" + rsp.ServerVersion);

            // The token state decides what happens to the token. 0 keeps the current one and 2
            // stores the new one. 1 stores it and sends the login confirmation. 3 hands off to
            // GameMgr.UserLoginInvalid and returns before LoginSuccess, leaving loginState at
            // RUNNING.
            switch (Var.token_state) {
                case 0:
                    break;
                case 2:
                    poolData.selfData.UpdateToken (rsp.Token);
                    break;
                case 1:
                    poolData.selfData.UpdateToken (rsp.Token);
                    Instance ().LoginCofrim ();
                    break;
                case 3:
                    GameMgr.Instance().UserLoginInvalid();
                    return rsp;
                default:
                    break;
            }

            // An incompatible version only opens the update dialog; the login still completes
            // below.
            if (VersionMgr.CheckVersionCompatibilty () == false) {
                UIMgr2D.Instance ().dlgPanelCtr.versionUpdateDlgCtr.ShowIn ( 0.5f);
            }

            // An existing local profile gets base and task data merged from the reply's player,
            // while a new profile is created from it.
            if (poolData.selfData.isCreated) {
                poolData.UpdateSelfData_BaseAndTask (rsp.Player);
            } else {
                poolData.UpdateSelfData_Create (rsp.Player);

            }
            // Marks success, persists GameData, clears the offline-play and back-connecting flags,
            // then refreshes the UI.
            LoginSuccess ();
            GameData.Instance ().Save ();
            GameData.Instance ().netData.playOnOffline = false;
            GameData.Instance ().netData.isBackConnecting = false;
            UIMgr2D.Instance ().UpdateUI_Out ();


            // ConnectSuccess already reset the heartbeat check; resetting again here restarts
            // measurement from the moment login completes.
            m_NetQualityMgr.ResetCheck ();
            // Pending store purchases are consumed and the device IP requested only after a
            // successful login.
            Platform.ConsumePurchaseAll ();

            Platform.Instance ().GetIP ();

        } else {
            LoginFailed ();
        }

        return rsp;
    }

    object HandleHeartBeat(NetMessage msg){
        CCHeartbeatResponse response = CCHeartbeatResponse.ParseFrom (msg.content);
        // The echoed request time is all the quality manager receives from the reply.
        m_NetQualityMgr.OnReceiveHeartbeat (response.RequestTime);
        return null;
    }

    object HandleTourRoomState(NetMessage msg){
        CCTourRoomStateResponse response = CCTourRoomStateResponse.ParseFrom (msg.content);
        // Only successful replies update tourData; errors are logged by CheckError and otherwise
        // ignored.
        if (!CheckError(response.Status)) {
            NData.tourData.Update (response);
            Debug.Log (" ****** tour room State ***** ");
        } else {
            
        }
        return null;
    }

    object HandleTourWin(){
        return null;
    }

    object HandleGetPlayerData(NetMessage msg){
        CCGetPlayerDataResponse response = CCGetPlayerDataResponse.ParseFrom (msg.content);
        if (!CheckError(response.Status)) {
            // Type selects which record the player data lands in; an unknown type parses the reply
            // and stores nothing.
            switch (response.Type) {
                case 0:
                    GameData.Instance ().poolData.UpdateSelfData_Base (response.Player);
                    GameData.Instance ().poolData.selfData.UpdateOtherStatisData (response.Player);
                    break;
                case 1:
                    GameData.Instance ().poolData.opponentData.Update (response.Player, false, false);
                    GameData.Instance ().poolData.opponentData.UpdateOtherStatisData (response.Player);
                    break;
                case 2:
                    GameData.Instance ().netData.otherPlayerData.Update (response.Player, false, false);
                    GameData.Instance ().netData.otherPlayerData.UpdateOtherStatisData (response.Player);
                    break;
                default:
                    break;
            }
        } else {
            
        }
        return null;
    }

    object HandleBuyItemResponse(NetMessage msg){ 
        CCBuyItemResponse response = CCBuyItemResponse.ParseFrom (msg.content);
        // Result 0 is the only success case. It refreshes self data, checks unlocks for the bought
        // type, refreshes the menu and records the purchase for analytics.
        if (response.Result == 0) {
            GameData.Instance ().poolData.UpdateSelfData_Base (response.Player);
            AchievementMgr.Instance().CheckItemUnlock(response.Type);

            UIMgr2D.Instance().UpdateUI_Menu();

            Flurry.Statis_Buy_Item(response.Type, response.Id);
        }

        // For items bought through the store, the store purchase is consumed when the result is 0
        // or 16. A 16 result therefore also finalizes the purchase, even though self data is not
        // updated, while only 0 is counted as a successful charge.
        if (Var.IsPurchaseItem (response.Type)) {
            if(response.Result == 0 || response.Result == 16){
                Platform.ConsumePurchase (response.ProductId);
            }

            if(response.Result == 0){
                Flurry.Statis_ChargeSource(Flurry.SUCCESS);
            }
        }

        // GameData is saved and the response dialog notified for every result, success or not.
        GameData.Instance ().Save ();
        UIMgr2D.Instance ().dlgPanelCtr.operationResponseDlgCtr.OnResponse_BuyItem (response, true);

        Debug.Log ("Buy item response: id=" + response.Id + " type=" + response.Type + " result=" + response.Result + " num=" + response.Num);

        return null;
    }

    object HandleOnlineResponse(NetMessage msg){
        Debug.Log (" Online response");
        // Answering each reply with a new request is what keeps the online exchange running.
        OnlineRequest ();
        return null;
    }

    object HandleOppoNetStateResponse(NetMessage msg){
        CCOppoNetStateResponse response = CCOppoNetStateResponse.ParseFrom (msg.content);
        int state = response.OppoNetState;
        // OppoOfflineTime is divided by 1000 before reaching the play panel, so 2500 becomes 2.5.
        float time = response.OppoOfflineTime / 1000f;
        UIMgr2D.Instance ().playPanelCtr.UpateUI_OppoNetStateCtr (state,  time );
        return null;
    }

    object HandleOpenBoxResponse(NetMessage msg){
        CCOpenBoxResponse response = CCOpenBoxResponse.ParseFrom (msg.content);

        // Results 0 and 100 both refresh self data. Every reply goes to the dialog, and the log
        // line reads response.Item whatever the result.
        if (response.Result == 0 || response.Result == 100) {
            GameData.Instance ().poolData.UpdateSelfData_Base (response.Player);
        }

        UIMgr2D.Instance ().dlgPanelCtr.operationResponseDlgCtr.OnResponse_OpenBox (response);


        Debug.Log ("oopen box response: id=" + response.Item.Id + " type=" + response.Item.Type + " result=" + response.Result + " num=" + response.Item.Num);
        return null;
    }
    object HandleComposeCueResponse(NetMessage msg){
        CCComposeCueResponse response = CCComposeCueResponse.ParseFrom (msg.content);
        // On success the unlock check uses the fixed item type 10, and analytics receives the cue
        // id.
        if (response.Result == 0) {
            GameData.Instance ().poolData.UpdateSelfData_Base (response.Player);
            AchievementMgr.Instance().CheckItemUnlock(10);
            Flurry.FlurryLogEvent(Flurry.CUE_COLLECT, response.CueId);
        }
        UIMgr2D.Instance ().dlgPanelCtr.operationResponseDlgCtr.OnResponse_ComposeCue (response);
        return null;
    }
    object HandleSpinResponse(NetMessage msg){
        CCSpinResponse response = CCSpinResponse.ParseFrom (msg.content);
        // Results 0 and 100 count as success here too, and an item of type 12 also logs an
        // analytics event. The slot UI receives every reply.
        if (response.Result == 0 || response.Result == 100) {
            GameData.Instance ().poolData.UpdateSelfData_Base (response.Player);
            AchievementMgr.Instance().CheckItemUnlock(response.Item.Type);

            UIMgr2D.Instance().UpdateUI_Menu();

            if(response.Item.Type == 12){
                Flurry.FlurryLogEvent(Flurry.CUE_BOX_OBTAIN, response.Item.Id);
            }

        }
        UIMgr2D.Instance ().infPanelCtr.slotGroupCtr.OnResponse_Spin (response);
        return null;
    }
    object HandleRankResponse(NetMessage msg){
        CCRankResponse response = CCRankResponse.ParseFrom (msg.content);
        // No status or result check: every reply replaces the rank data and tells the rank panel
        // that loading is done.
        GameData.Instance ().netData.rankData.Update (response);
        UIMgr2D.Instance ().infPanelCtr.rankGroupCtr.LoadDataOver ();
        return null;
    }

    object HandleGetRankRewardResponse(NetMessage msg) {
        CCGetWeekRankRewardResponse response = CCGetWeekRankRewardResponse.ParseFrom (msg.content );
        // Only result 0 refreshes self data and records the reward; the dialog receives every
        // reply.
        if(response.Result == 0  ){
            GameData.Instance().poolData.UpdateSelfData_Base(response.Player);

            Flurry.Statis_Rank_Reward(GameData.Instance().poolData);
        }
        UIMgr2D.Instance ().dlgPanelCtr.operationResponseDlgCtr.OnResponse_GetWeekRankReward (response);
        return null;
    }

    object HandleCueChargeResponse(NetMessage msg) {
        CCCueChargeResponse response = CCCueChargeResponse.ParseFrom (msg.content );
        // Result 0 refreshes self data and the menu and records the cue id; the dialog is notified
        // either way.
        if(response.Result == 0  ){
            GameData.Instance().poolData.UpdateSelfData_Base(response.Player);
            UIMgr2D.Instance().UpdateUI_Menu();

            Flurry.FlurryLogEvent(Flurry.CUE_CHARGE_TIMES, response.CueId);
        }
        UIMgr2D.Instance ().dlgPanelCtr.operationResponseDlgCtr.OnResponse_CueCharge (response);
        return null;
    }

    object HandleLimitedTimeRestartResponse(NetMessage msg) {
        CCLimitedTimeRestartResponse response = CCLimitedTimeRestartResponse.ParseFrom (msg.content);
        // Success stores the restart time and marks it valid; any other result leaves both fields
        // as they were.
        if (response.Result == 0) {
            GameData.Instance().playerData.other_data.limtedTime_ReStartTime = response.RestartTime;
            GameData.Instance().playerData.other_data.limitedTime_RestartValid = true;
        } else {
        }
        return null;
    }

    object HandleRoomMgrStateResponse(NetMessage msg) {
        CCRoomMgrStateResponse response = CCRoomMgrStateResponse.ParseFrom (msg.content);
        // Only result 0 updates roomMgrData; other results leave the previous state in place.
        if (response.Result == 0) {
            GameData.Instance().netData.roomMgrData.Update(response);
        } else {
        }
        return null;
    }

    object HandleMatch(NetMessage responseMsg){

        PoolData poolData = GameData.Instance().poolData;

        CCMatchResponse rqst = CCMatchResponse.ParseFrom (responseMsg.content);
        CCStatus status = rqst.Status;

        // An error status leaves matchState as Match set it, RUNNING, because only the branches
        // below change it.
        if (!CheckError (status)) {

            // The mode data is set from the contest type before anything else, whether or not an
            // opponent was found.
            poolData.SetVsModeData (VsModeData.GetVsModeDataById(rqst.ContestType));

            Debug.Log (" ----------------- contestType=" + rqst.ContestType);

            if(rqst.HasSelfInfo)
            {
                poolData.UpdateSelfData_Base (rqst.SelfInfo);
            }

            // The presence of opponent info alone decides SUCCESS or FAILED. With it, the
            // opponent, ball layout, first turn, initial camp and state, AI flag and entry fee are
            // stored, and opponentLeft is cleared.
            if (rqst.HasOpponentInfo) {
                poolData.UpdateOpponentData (rqst.OpponentInfo);
                poolData.opponentLeft = false;
                poolData.balls = rqst.BallPosList;
                poolData.isFirst = rqst.IsFirst;
                poolData.initCamp = rqst.InitCamp;
                poolData.initState = rqst.InitState;
                poolData.isOpponentAI = rqst.IsOppoAi;
                poolData.allInEntryFee = rqst.EntryFee;

                // The opponent icon id is read only for the log line.
                CCAssetData oppoAssetData = rqst.OpponentInfo.AssetData;
                int iconId = oppoAssetData.IconId;
                Debug.LogError(" icon id ========"+iconId);

                DebuggerUtil.Log ("[NetMsgHandle_MenuScreen]:  get match response Ok! oppoai=" + rqst.IsOppoAi);
                GameData.Instance().netData.matchState = MatchState.SUCCESS;

            }else {

                DebuggerUtil.Log ("[NetMsgHandle_MenuScreen]: no oppo found!");
                GameData.Instance().netData.matchState = MatchState.FAILED;
            }
        }

        return rqst;
    }

    void HandleUpdateIp(NetMessage responseMsg){
        // Any 348 reply counts; its content is not parsed.
        Platform.HandledIP = true;
    }

    #endregion

    #region CustomData

    /// <summary>
    /// PData and NData look GameData up on every access instead of caching, so they always return
    /// the objects GameData holds at that moment.
    /// </summary>
    public PoolData PData{
        get{
            return GameData.Instance ().poolData;
        }
    }

    public NetData NData{
        get{
            return GameData.Instance ().netData;
        }
    }
    #endregion

    #region Test
    /// <summary>
    /// Builds a login request with a fixed id and new-player type 1, wrapped in a NetMessage with
    /// api 101, and returns it without sending.
    /// </summary>
    public static NetMessage GetTestMessage(){

        string id = "2222";
        int has_new_player = 1;
        NetMessage requestMsg = new NetMessage (101, CCLoginRequest.CreateBuilder ().SetUserId (id).SetClientVersion( VersionMgr.CLIENT_VERSION ).SetType (has_new_player).Build ().ToByteArray ());

        return requestMsg;
    }
    #endregion
}
