/*
 * Holds the game's shared constants and a few changeable static settings: tournament room and
 * player states, mode id ranges, in-match message types, item and result codes, timeouts, round
 * times and cue tuning bases. GetCueForce, GetCueSpin and GetCueAimLength all scale a cue unit the
 * same way, (unit + base) / (10 + base) times a maximum, and force and spin then multiply by a
 * caller value. GetStrenthRangeId splits strengths into thirds of MAX_STRENGTH. token_state and
 * version_state are static fields that start valid, and VersionMgr reads version_state to decide
 * whether to compare version codes.
 */
using UnityEngine;

public class Var 
{
	public const int		DEFAULT_CUE_ID = 0;	 
	public const int		CUE_FRAGMENT_NUM = 4;	 

	public const int		TOUR_ROOM_NONE = -1;	 //没有比赛
	public const int		TOUR_ROOM_RUNNING = 0;	 //处于匹配状态
	public const int		TOUR_ROOM_PLAY1_WIN = 1;	 //1号选手赢了
	public const int		TOUR_ROOM_PLAY2_WIN = 2;	 //2号选手赢了
	public const int		TOUR_ROOM_WAITTING = 3;	 //等待开始一轮比赛

	public const int		TOUR_PLAYER_STATE_NONE = -1;
	public const int		TOUR_PLAYE_STATE_PLAYING = 0;
	public const int		TOUR_PLAYER_STATE_WIN = 1;
	public const int 		TOUR_PLAYER_STATE_LOSE = 2;
	public const int 		TOUR_PLAYER_STATE_WAITTING = 3;

	public const int 		TOUR_SLEF_STATE_NONE = -1;//self是一开始的默认状态和观战时的状态，进入到游戏中就是另外3中状态
	public const int		TOUR_SELF_STATE_TURN1_PERPARE = 0;
	public const int		TOUR_SELF_STATE_TURN1_END = 1;
	public const int		TOUR_SELF_STATE_TURN2_PERPARE = 2;
	public const int		TOUR_SELF_STATE_TURN2_END = 3;
	public const int		TOUR_SELF_STATE_TURN3_PERPARE = 4;
	public const int		TOUR_SELF_STATE_TURN3_END = 5;

	public const int		SELF = 0;	//自己
	public const int		OPPO = 1;	//对手
	public const int		OTHER = 2;	//除自己和对手之外的角色

	public const int 		ALLIN_LEASTCOIN = 1000;

	/// <summary>
	/// With the counts and start ids below, eight-ball mode ids run 0 to 9, nine-ball 100 to 105,
	/// eight-ball tournaments 200 to 202 and nine-ball tournaments 300 to 302.
	/// </summary>
	public const int 		TYPE_8BALL_NUM = 10;		//8号球模式的种类数量
	public const int		TYPE_8BALL_START_ID = 0;	//8号球模式id起始值
	public const int 		TYPE_9BALL_NUM = 6;			//9号球模式的种类数量
	public const int		TYPE_9BALL_START_ID = 100;	//9号球模式id起始值
	public const int		TYPE_8BALL_TOUR_NUM = 3;		//8号球锦标赛模式的种类数量
	public const int		TYPE_8BALL_TOUR_START_ID = 200;	//8号球锦标赛模式id起始值
	public const int		TYPE_9BALL_TOUR_NUM = 3;		//9号球锦标赛模式的种类数量
	public const int		TYPE_9BALL_TOUR_START_ID = 300;	//9号球锦标赛模式id起始值
	
	//比赛类型
	public const int TYPE_8BALL_1V1 = 0;
	public const int TYPE_8BALL_TOUR = 1;
	public const int TYPE_9BALL_1V1 = 2;

	//退出原因
	public const int LEAVE_ME_ALONE = -1;		//自己不想打了
	public const int LEAVE_IN_GAME = 1;			//游戏进行中离开
	public const int LEAVE_AFTER_GAME = 2;		//对局结束后离开
	public const int LEAVE_LOST_CONNECTION = 3;	//与服务器连接中断

	//-----------------------比赛过程消息----------------------
	public const int	TYPE_ADJUST_ANGLE = 1;	//2d角度
	public const int 	TYPE_ADJUST_SPIN = 2;	//调节杆法
	public const int	TYPE_ADJUST_FREEBALL = 3;	//调节自由球方向
	public const int 	TYPE_ADJUST_STRENGTH = 4;	//调节力量
	public const int 	TYPE_SHOOT = 5;		//击球
	public const int 	TYPE_CHAT = 6;			//交互信息

	public const int	TYPE_ADJUST_SPIN_CLOSE		= 7;	//取消杆法调节
	public const int 	TYPE_ADJUST_FREEBALL_PUT	= 8;	//自由球摆放
	public const int 	TYPE_WINNER_CLAIM			= 9;	//对手胜利										：圆形大的领取
	public const int 	TYPE_QUICK_ADJUST_ANGLE		= 10;	//快速调整角度									:	dragCircle
	public const int 	TYPE_FINE_ADJUST_ANGLE		= 11;	//精细调整角度									:	dragLine
	public const int	TYPE_ADJUST_SPIN_SHOW		= 12;	//调杆法显示提示文字
	public const int	TYPE_FREEBALL_SHOW			= 20;	//显示圈圈
	public const int	TYPE_FREEBALL_SELECTED		= 21;	//选中圈圈
	public const int	TYPE_FREEBALL_MOVE			= 22;	//白球移动
	public const int	TYPE_FREEBALL_SELECTED_CANCLE	= 23;	//取消选中白球
	public const int	TYPE_SHOWBREAKOFF_ANIMATION		= 24;	//开球时打开动画
	public const int	TYPE_NEWROUND_START			= 25;	//新一轮开始			
	public const int	TYPE_EXCHANGETURN_OK		= 26;	//交换回合完成
	public const int	TYPE_ADJUST_ANGLE_3D		= 27;	//3d角度
	public const int	TYPE_FIND_ADJUST_ANGLE_3D	= 28;	//开启3D视角调角度
	public const int 	TYPE_SWITCHVIEW_BTN 		= 29;	//转换视角
	public const int 	TYPE_CHANGESTICK 			= 30;	//换杆
	public const int	TYPE_PICKPOCKET_START		= 31;	//白球穿袋中
	public const int	TYPE_PICKPOCKET_END			= 32;	//白球穿袋结束
	public const int	TYPE_PUSHOUT				= 33;	//白球线
	public const int	TYPE_GIVEUPSTROKE			= 34;	//放弃击球

	/// <summary>
	/// Flurry.Statis_Buy_Item switches on these item type codes to choose a purchase event.
	/// </summary>
	public const	int		ITEM_TYPE_COIN = 0;	//金币
	public const	int		ITEM_TYPE_GEM = 1;	//钻石
	/// <summary>
	/// Returns true only for coin, gem and gift-pack types (0, 1 and 100). Cue, table, box,
	/// fragment, icon and chat types return false. ITEM_TYPE_GIF_PACKS is declared further down,
	/// which C# allows for constants.
	/// </summary>
	public static	bool	IsPurchaseItem(int type) {if (type == ITEM_TYPE_COIN || type == ITEM_TYPE_GEM || type == ITEM_TYPE_GIF_PACKS) return true; else return false;}

	public const int		ITEM_TYPE_CUE = 10;	//球杆
	public const int 		ITEM_TYPE_TABLE = 11;	//桌布
	public const int		ITEM_TYPE_BOX = 12;	//宝箱
	public const int		ITEM_TYPE_FRAGMENT = 13;	//球杆碎片
	public const int		ITEM_TYPE_ICON = 14;	//玩家头像
	public const int		ITEM_TYPE_CHAT = 15;	//聊天道具
	/// <summary>
	/// Purchases of this type are logged by Flurry as id minus 12, together with the player level.
	/// </summary>
	public const int 	ITEM_TYPE_GIF_PACKS = 100;

	public const int 		RESULT_OK = 0;				//操作成功
	public const int		RESULT_ERR_COIN_NOT_EH = 1;	//操作失败，玩家金币不足
	public const int		RESULT_ERR_GEM_NOT_EH = 2;	//操作失败，玩家钻石不足
	public const int 		RESULT_ERR_METRAIL_NOT_EH = 3;	//操作失败，玩家碎片不足	
	public const int 		RESULT_ERR_OWNED = 4;	//操作失败，已拥有某道具
	public const int 		RESULT_ERR_BAD_DATA = 5;	//操作失败，数据错误	
	public const int 		RESULT_ERR_USER_NOT_FOUND = 6;	//操作失败，没有该玩家
	public const int		RESULT_ERR_INVALID = 7;	//操作无效
	public const int		RESULT_ERR_OTHER = 8;	//未知原因失败		
	public const int		RESULT_ERR_NOT_OWNED = 9;	//未拥有，操作失败
	public const int		RESULT_ERR_FACEBOOK_AUTH_FAILED = 10;	//facebook登陆失败
	public const int 		RESULT_ERR_FACEBOOK_LINK_FAILED = 11;
	public const int 		RESULT_ERR_FACEBOOK_NOT_LINKED = 12;	//尚未绑定facebook
	public const int 		RESULT_ERR_FACEBOOK_UNLINK_FAILED = 13;	//绑定facebook失败
	public const int 		RESULT_ERR_FACEBOOK_UNLINK_NOTMATCH = 14;
	public const int		RESULTRESULT_ERR_CHARGE_FAILED = 15;	//充值失败
	public const int		RESULT_ERR_CONSUMED = 16;	//不可反复领取

	/// <summary>
	/// Success codes that carry a note start at 100, apart from RESULT_OK (0) and the error codes 1
	/// to 16.
	/// </summary>
	public const int 		RESULT_OK_INSTEAD = 100;	//已拥有，操作替代完成
	public const int		RESULT_OK_FACEBOOK_ALREADY_LINKED = 101;	//之前绑定过此id
	public const int		RESULT_OK_FACEBOOK_ALREADY_TAKEN = 102;	//该facebook账号尚未绑定帐号

	public const int 		OPERATION_BUY_ITME		= 0;
	public const int		OPERATION_COMPOSE_CUE	= 1;
	public const int 		OPERATION_OPEN_BOX		= 2;
	public const int		OPERATION_GET_REWARD	= 3;
	public const int		OPERATION_SPIN			= 4;
	public const int		OPERATION_GET_FREE_REWARD = 5;
	public const int		OPERATION_FACEBOOK_LINK	= 6;
	public const int		OPERATION_FACEBOOK_UNLINK	= 7;
	public const int 		OPERATION_CHARGE		= 8;
	public const int		TASK_TYPE_ACH = 0;
	public const int		TASK_TYPE_DAILYTASK	= 1;

	/// <summary>
	/// These board types are the same values Flurry.Statis_Rank_Reward tests to build its reward
	/// value.
	/// </summary>
	public const int 		TYPE_WORLD = 1;
	public const int 		TYPE_REGION = 2;
	public const int 		TYPE_LEAGUE_LV = 4;
	
	public const byte DAILYBOUNS_CANNOT_REWARD		= 0;
	public const byte DAILYBOUNS_UNREWARD			= 1;
	public const byte DAILYBOUNS_REWARDED			= 2;

	public const int		REWARD_TYPE_DAILYBOUNS = 0;
	public const int		REWARD_TYPE_FACEBOOK = 1;
	public const int		REWARD_TYPE_AD = 2;
	public const int		REWARD_TYPE_FREECOIN = 3;

	public const int 		FIRST_LINK_FACEBOOK_REWARDNUM = 25;
	public const int 		FIRST_LINK_FACEBOOK_REWARDTYPE = 1;

	public const int		CUE_INFO_TYPE_CHARGE = 0;
	public const int		CUE_INFO_TYPE_PROPERTY = 1;
	public const int  		CUE_OPERATE_CHARGE = 0;
	public const int 		CUE_OPERATE_OPEN_CHARGE = 1;
	public const int 		CUE_OPERATE_CLOSE_CHARGE = 2;

	public const int 		SLOT_PRICETYPE = 1;
	public const int 		SLOT_PRICE = 20;

	public const int		BUY_TABLE_GIFT_COIN = 5000;

	public const int 		TOKEN_STATE_VALID = 0;
	public const int 		TOKEN_STATE_NEW_CHECK = 1;   //新账号
	public const int 		TOKEN_STATE_NEW = 2;   //新账号
	public const int 		TOKEN_STATE_INVALID = 3;   //非法
	/// <summary>
	/// This is a mutable static field rather than a constant. It starts as TOKEN_STATE_VALID and
	/// holds one of the four TOKEN_STATE values above.
	/// </summary>
	public static int 		token_state = TOKEN_STATE_VALID;

	public const int		VERSION_STATE_VALID = 0;
	public const int 		VERSION_STATE_INVALID = 1;
	/// <summary>
	/// VersionMgr.CheckVersionCompatibilty compares version codes only when this field equals
	/// VERSION_STATE_INVALID. At its starting value the client counts as compatible.
	/// </summary>
	public static int		version_state = VERSION_STATE_VALID;
	public static bool TEST = false;
	public static int TIME_HEAR_BEAT_SOCKET = 10000;	//10秒
	public static int TIME_GET_ROOMMGR_STATE = 60000;	//1分钟

	/// <summary>
	/// IsIPValid rejects INVALID_IP as well as the empty string.
	/// </summary>
	public static string INVALID_UID = "1234";
	public static string INVALID_TOKEN = "1234";
	public static string INVALID_IP = "1234";
	
	public static int		TIMEOUT_LOGIN = 			30;
	public static int 		TIMEOUT_RECONNECT = 			25;
	public static int 		MAX_TRYTIMES_LOGIN = 			3;
	public static int 		MAX_TRYTIMES_RECONNECT = 		3;
	public static int 		OFFLINE_TIME_LOGIN = 			8;
	public static int 		OFFLINE_TIME_RECONNECT = 		8;

	public const int		AVATAR_NUM = 8;
	public const int 		CUE_NUM = 87;

	/// <summary>
	/// All three round times start at 25 and, being non-const statics, can be changed at run time.
	/// MINROUNDTIME and MAXROUNDTIME hold 5 and 60.
	/// </summary>
	public static float		FINAL_ROUNDTIME = 25;
	public static float		ROUNDTIME = 25;
	public static float		STANDARD_ROUNDTIME = 25;
	public static float		MAXROUNDTIME = 60;
	public static float		MINROUNDTIME = 5;

	public	static	float 	MAX_STRENGTH = 12000;		//最大力量
	public 	static	float 	MAX_SPIN = 1;			//最大杆法
	public 	static	float	MAX_AIM_LENGTH = 6;		//辅助线最大长度

	/// <summary>
	/// Each unit max is 10 above its base (14, 15 and 15), so a unit value of 10 gives a scale of
	/// exactly 1 in the cue functions below.
	/// </summary>
	public static float 	CUE_STRENGTH_UNIT_BASE = 4;
	/// <summary>
	/// Static field initializers run in textual order, so this reads CUE_STRENGTH_UNIT_BASE already
	/// set to 4 and yields 14. If it were moved above the base field, it would read 0 and yield 10.
	/// </summary>
	public static float 	CUE_STRENTH_UNIT_MAX = 10 + CUE_STRENGTH_UNIT_BASE;
	public static float 	CUE_SPIN_UNIT_BASE = 5;		
	public static float 	CUE_SPIN_UNIT_MAX = 10 + CUE_SPIN_UNIT_BASE;
	public static float 	CUE_AIM_UNIT_BASE = 5;
	public static float 	CUE_AIM_UNIT_MAX = 10 + CUE_AIM_UNIT_BASE;

	public const int 		STATUS_OK = 1;
	public const int 		STATUS_CD = 5;
	public static int 		STATUS_ERROR = 0;

	public static int 		REASON_CUE_BALL = 1;
	public static int 		REASON_NO_BALL_HITTED = 2;
	public static int 		REASON_NO_BALL_HIT_BLOCK = 3;
	public static int 		REASON_BREAKOFF = 4;

	public static string[] chat = {    "Hi",
									        "Well played",
	                                        "Nice shot",
	                                        "You're awesome!",
	                                        "Oops",
	                                        "That was silly!",
	                                        "Hahaha!",
	                                        "Nice cue",
	                                        "Thanks",
	                                        "Good game",
	                                        "Good luck",
	                                        "Watch and learn!",
	                                        "&*%#$@!",
	                                        "One more game?",
	                                        "Sorry gotta run",
	                                        "Bad network!",
										   	"Best shot ever",
										   	"May the force be with you!",
										   	"You are so lucky!",
										   	"You need a better cue!",
										   	"Definitely!"};

	public static string ERR_PLAYER_PID_NOT_EXIST = "err_playerPid_not_exist";          // pid不存在
	public static string ERR_PLAYER_LOGIN_OTHER_PLACE = "err_player_login_other_place";   //账号在异地登录
	public static string ERR_FRIEND_ID_NOT_EXIST = "err_friendId_not_exist";          // 好友id不存在
	public static string ERR_FRIEND_IS_SELF = "err_friendId_is_self";             //好友id是自己
	public static string ERR_STRENGTH_NOT_ENOUGH = "err_strength_not_enough";        // 体力不足
	public static string ERR_COIN_NOT_ENOUGH = "err_coin_not_enough";             //金币不足
	public static string ERR_CASH_NOT_ENOUGH = "err_cash_not_enough";             //现金不足
	public static string ERR_EVENT_NOT_EXIST = "err_event_not_exist";                //  事件不存在
	public static string ERR_ACHIEVEMENT_NOT_VALID = "err_achievement_not_valid";    //  成就不是可领奖的状态
	public static string ERR_CHECKSUM_NOT_VALID = "err_checksum_not_valid";         // 校验和错误

	/// <summary>
	/// The scale is (forceUnit + 4) / 14 of MAX_STRENGTH, then it is multiplied by strengthUnit.
	/// For example, forceUnit 3 with strengthUnit 0.5 gives 7/14 * 12000 = 6000, then 3000.
	/// </summary>
	public static float GetCueForce(float forceUnit, float strengthUnit)
	{
		float a = (forceUnit + CUE_STRENGTH_UNIT_BASE)/CUE_STRENTH_UNIT_MAX;
		float b = MAX_STRENGTH * a;
		return b * strengthUnit;
	}

	/// <summary>
	/// The scale is (spinUnit + 5) / 15 of MAX_SPIN, applied to sp. spinUnit 10 returns sp
	/// unchanged, and spinUnit 0 returns a third of it.
	/// </summary>
	public static float GetCueSpin(float spinUnit, float sp)
	{
		float a = (spinUnit + CUE_SPIN_UNIT_BASE)/CUE_SPIN_UNIT_MAX;
		float b = MAX_SPIN * a;
		return sp * b;
	}

	/// <summary>
	/// The result is (aimUnit + 5) / 15 of MAX_AIM_LENGTH. aimUnit 0 gives 5/15 * 6 = 2, and
	/// aimUnit 10 gives the full 6.
	/// </summary>
	public static float GetCueAimLength(float aimUnit)
	{
		float a = (aimUnit + CUE_AIM_UNIT_BASE)/CUE_AIM_UNIT_MAX;
		float b = MAX_AIM_LENGTH * a;
		return b;
	}

	public static bool IsIPValid(string ip)
	{
		return ip != string.Empty && ip != INVALID_IP;
	}

	/// <summary>
	/// With MAX_STRENGTH at 12000, strengths below 4000 return 1, from 4000 up to below 8000 return
	/// 2, and 8000 or more return 3. An exact 4000 therefore falls in range 2, negative values
	/// return 1 and values over the maximum return 3.
	/// </summary>
	public static int GetStrenthRangeId(float strength)
	{
		if(strength < MAX_STRENGTH / 3)
		{
			return 1;
		}
		else if(strength < 2*MAX_STRENGTH / 3)
		{
			return 2;
		}
		else
		{
			return 3;
		}
	}

	public static int HELP_FINEADJUST 	= 0;
	public static int HELP_SPIN 		= 1;
	public static int HELP_OPPOSTATE	= 2;
	public static int HELP_CHAT 		= 3;
	public static int HELP_LEAVE 		= 4;	
}
