/*
 * Holds the integer codes that name network message types, with no behaviour of its own. Most
 * requests pair with a response at a fixed offset: codes 1 to 20 and the heart beat add 100, codes
 * 30 to 39 add 270, and codes 40 to 48 add 300. The tour, kickoff and login-confirm codes stand
 * alone, with no partner in this class.
 */
using UnityEngine;

public class ApiCode {
	/// <summary>
	/// A negative value far below every other code, so it cannot clash with a real message code.
	/// </summary>
	public const int API_CODE_NONE = -100000;
	/// <summary>
	/// Negative like the value above, so it stays apart from every real request or response code.
	/// </summary>
	public const int API_LOST_CONNECTION = -1;

	/// <summary>
	/// Requests 1 to 20 pair with the responses at the same number plus 100; for example, login 1
	/// answers with 101.
	/// </summary>
	public const int API_LOGIN_REQUEST = 1;
	public const int API_MATCH_REQUEST = 2;
	public const int API_PVP_REQUEST = 3;
	public const int API_LEAVE_ROOM_REQUEST = 4;
	public const int API_WIN_REQUEST = 5;
	public const int API_EXCHANGE_TURN_REQUEST = 6;
	public const int API_REMATCH_REQUEST = 7;
	public const int API_ACCEPT_REQUEST = 8;
	public const int API_CAMP_REQUEST = 9;
	public const int API_SHOOT_REQUEST = 10;
	public const int API_MATCH_QUIT_REQUEST = 11;
	public const int API_BUY_ITEM_REQUEST = 12;
	public const int API_CHANGE_ICON_REQUEST = 13;
	public const int API_CHANGE_CUE_REQUEST = 14;
	public const int API_CHANGE_USER_NAME_REQUEST = 15;
	public const int API_COLLECT_MONEY_REQUEST = 16;

	public const int API_BUY_STICK_REQUEST = 17;
	public const int API_CHAT_REQUEST = 18;
	public const int API_SYNC_REQUEST = 19;
	public const int API_NEWROUNDSTART_REQUSET = 20;
	
	/// <summary>
	/// Requests 30 to 37 pair with the responses at plus 270; for example, 33 answers with 303.
	/// </summary>
	public const int API_GET_PLAYER_DATA_REQUEST = 30; //玩家數據請求
	public const int API_ONLINE_REQUEST = 31;
	public const int API_OPPO_NETSTATE_REQUEST = 32;
	public const int API_UPLOAD_TASK_DATA_REQEUST = 33; // upload task data
	public const int API_GET_TASK_REWARD_REQEUST = 34;
	public const int API_OPEN_BOX_REQUEST = 35;
	public const int API_COMPOSE_CUE_REQUEST = 36;
	public const int API_SPIN_REQUEST = 37;
	
	/// <summary>
	/// These two keep the plus 270 offset of the block above: 38 answers with 308, and 39 with 309.
	/// </summary>
	public const int API_RANK_REQUEST = 38;
	public const int API_GET_WEEK_RANK_REWARD_REQUEST = 39;
	
	/// <summary>
	/// Requests 40 to 48 pair with the responses at plus 300; for example, 46 answers with 346.
	/// </summary>
	public const int API_GET_REWARD_REQUEST = 40;
	public const int API_FACEBOOK_LINK_REQUEST = 41;
	public const int API_FACEBOOK_UNLINK_REQUEST = 42;
	public const int API_FACEBOOK_AUTH_REQUEST = 43;
	public const int API_CUE_CHARGE_REQUEST = 44;
	public const int API_LIMITED_TIME_RESTART_REQUEST = 45;
	public const int API_CHANGE_TABLE_REQUEST = 46;
	
	public const int API_GET_ROOM_MGR_STATE_REQUEST = 47;
	public const int API_UPDATE_IP_REQUEST = 48;

	public const int API_LOGIN_RESPONSE = 101;
	public const int API_MATCH_RESPONSE = 102;
	public const int API_PVP_RESPONSE = 103;
	public const int API_LEAVE_ROOM_RESPONSE = 104;
	public const int API_WIN_RESPONSE = 105;
	public const int API_EXCHANGE_TURN_RESPONSE = 106;
	public const int API_REMATCH_RESPONSE = 107;
	
	public const int API_ACCEPT_RESPONSE = 108;
	public const int API_CAMP_RESPONSE = 109;
	
	public const int API_SHOOT_RESPONSE = 110;
	public const int API_MATCH_QUIT_RESPONSE = 111; 
	
	public const int API_BUY_ITEM_RESPONSE = 112;
	public const int API_CHANGE_ICON_RESPONSE = 113;
	public const int API_CHANGE_CUE_RESPONSE = 114;
	public const int API_CHANGE_USER_NAME_RESPONSE = 115;
	public const int API_COLLECT_MONEY_RESPONSE = 116;
	public const int API_BUY_STICK_RESPONSE = 117;
	public const int API_CHAT_RESPONSE = 118;
	public const int API_SYNC_RESPONSE = 119;
	public const int API_NEWROUNDSTART_RESPONSE = 120;
	
	
	/// <summary>
	/// The tour codes 220 to 223 have no request code in this class.
	/// </summary>
	public const int API_TOUR_STATE_RESPONSE = 220;
	public const int API_TOUR_WIN_RESPONSE = 221;
	public const int API_TOUR_Join_RESPONSE = 222;
	public const int API_TOUR_LEAVE_RESPOSNE = 223;
	
	
	public const int API_GET_PLAYER_DATA_RESPONSE = 300;
	public const int API_ONLINE_RESPONSE = 301;
	public const int API_OPPO_NETSTATE_RESPONSE = 302;
	public const int API_UPLOAD_TASK_DATA_RESPONSE = 303; // upload task data
	public const int API_GET_TASK_REWARD_RESPONSE = 304;
	public const int API_OPEN_BOX_RESPONSE = 305;
	public const int API_COMPOSE_CUE_RESPONSE = 306;
	public const int API_SPIN_RESPONSE = 307;
	public const int API_RANK_RESPONSE = 308;
	public const int API_GET_WEEK_RANK_REWARD_RESPONSE=309;

	public const int API_GET_REWARD_RESPONSE = 340;
	public const int API_FACEBOOK_LINK_RESPONSE = 341;
	public const int API_FACEBOOK_UNLINK_RESPONSE = 342;
	public const int API_FACEBOOK_AUTH_RESPONSE = 343;
	public const int API_CUE_CHARGE_RESPONSE = 344;
	public const int API_LIMITED_TIME_RESTART_RESPONSE = 345;
	public const int API_CHANGE_TABLE_RESPONSE = 346;
	
	public const int API_GET_ROOM_MGR_STATE_RESPONSE = 347;
	public const int API_UPDATE_IP_RESPONSE = 348;
	
	/// <summary>
	/// Declared apart from the others, but it keeps the plus 100 pairing: 23 answers with 123.
	/// </summary>
	public const int API_HEART_BEAT_REQUEST = 23;
	public const int API_HEART_BEAT_RESPONSE = 123;


	/// <summary>
	/// A response with no matching request code.
	/// </summary>
	public const int API_KICKOFF_RESPONSE = 401;

	/// <summary>
	/// A request with no matching response code.
	/// </summary>
	public const int API_LOGIN_CONFIRM_REQUEST =500;
	
}
