/// <summary>
/// Turns game actions into pairs of an integer event id and a value, and sends every pair through
/// FlurryLogEvent to Platform.FlurryLogEvent. Event ids sit in numbered blocks, mostly one hundred
/// per feature. Several methods pack more than one fact into the value, such as sub-mode times ten
/// plus tournament round, or region, rank and board type for rank rewards. The online match methods
/// read a PoolData and the SettingData held by GameData.Instance(). They clear that object's
/// first-time flags after sending a first-time event, so each such event goes out once for as long
/// as its flag stays false. Charge-source events add the shared CUR_CHARGESOURCE to a base id, so
/// whatever that field holds when Statis_ChargeSource runs decides the event id.
/// </summary>
public class Flurry
{
	//--------------------事件----------------------
	//------1v1赛------
	public static int		MODE_8BALL_1V1_START	= 0;		//8ball1v1开始
	public static int 		MODE_8BALL_1V1_FINISH 	= 1;		//8ball1v1结束（只统计成功局数）
	public static int 		MODE_8BALL_1V1_RESULT	= 2;		//8ball1v1结果  0负 1胜
	public static int 		MODE_8BALL_1V1_MATCH	= 3;		//8ball1v1对手 0AI 1真人
	public static int 		MODE_8BALL_1V1_MATCH_TIME = 4;	//8ball1v1匹配耗时
	//------锦标赛------
	public static int 		MODE_8BALL_TOUR_START	= 5;		//8ball锦标赛开始
	public static int 		MODE_8BALL_TOUR_FINISH 	= 6;		//8ball锦标赛结束（只统计成功局数）
	public static int 		MODE_8BALL_TOUR_MATCH	= 7; 	//8ball锦标赛匹配
	public static int 		MODE_8BALL_TOUR_MATCH_TIME	= 8;	//8ball锦标赛匹配耗时
	//------离线模式------
	public static int 		MODE_8BALL_OFF_1V1		= 9;		//8ball离线真人1v1
	public static int 		MODE_8BALL_OFF_1VC		= 10;	//8ball离线人机1vC
	//------1v1赛------
	public static int		MODE_9BALL_1V1_START	= 11;		//9ball1v1开始
	public static int 		MODE_9BALL_1V1_FINISH 	= 12;		//9ball1v1结束（只统计成功局数）
	public static int 		MODE_9BALL_1V1_RESULT	= 13;		//9ball1v1结果  0负 1胜
	public static int 		MODE_9BALL_1V1_MATCH	= 14;		//9ball1v1对手 0AI 1真人
	public static int 		MODE_9BALL_1V1_MATCH_TIME = 15;	//9ball1v1匹配耗时
	//------离线模式------
	public static int 		MODE_9BALL_OFF_1V1		= 16;		//9ball离线真人1v1
	public static int 		MODE_9BALL_OFF_1VC		= 17;		//9ball离线人机1vC
	
	//------排行榜------
	public static int 	RANK_CLICK		= 100;
	public static int 	RANK_REWARD		= 101;

	//------玩家等级变化------
	public static int 	USER_LEVEL		= 200;

	//------球杆------
	public static int		CUE_PURCHASE	= 300;	//球杆购买
	public static int 	CUE_CHARGE_TIMES	= 301;	//球杆使用次数
	public static int 	CUE_COLLECT		= 302;	//球杆抽到（打开box 老虎机）

	//------宝箱------
	public static int 	CUE_BOX_OPEN	= 400;	//宝箱开启
	public static int 	CUE_BOX_PURCHASE= 401;	//宝箱商店购买
	public static int CUE_BOX_OBTAIN	= 402;	//球杆宝箱获得（cp）


	//------桌布------
	public static int		TABLE_PURCHASE	= 500;	//桌布购买

	//------玩家头像------
	public static int 	ICON_PURCHASE	= 501;	//头像购买

	//------聊天道具------
	public static int 	CHAT_PURCHASE	= 502;	//聊天道具购买

	//------货币------
	public static int 	COIN_PURCHASE	= 503;	//	金币商店购买
	public static int 	GEM_PURCHASE	= 504;	//	钻石商店购买

	
	//------任务------
	public static int		TASK_COMPLETE	= 600;	//任务完成
	public static int 	ACH_COMPLETE	= 601;	//成就完成

	//------LTO------
	public static int 	LTO_SHOW		= 700;	//弹出LTO
	public static int 	LTO_PURCHASE	= 701;	//LTO购买点击
	public static int 	LTO_PURCAHSE_SUCCESS	= 702;	//LTO购买成功
	public static int 	LTO_PURCHASE_SUCCESS_LV	= 703;	//LTO购买成功时的玩家等级

	//------其它------
	public static int 	VIEW_MOREGAME	= 800;	//查看更多游戏界面
	public static int 	VIEW_DAILY_BOUNS	= 801;	//查看每日登陆奖励
	public static int 	VIEW_ADS_SHOW	= 802;	//展示广告
	public static int 	VIEW_FACEBOOK	= 803;	//展示或执行facebook相关操作
	
	//------转盘事件------
	public static int SPIN_ENTER	= 900;	//进入转盘界面
	public static int SPIN_PLAY		= 901;	//转动转盘

	//------免费金币事件------
	public static int FREE_COINS_GET		= 1000;	//点击获取
	public static int FREE_COINS_GET_SUCCESS		= 1001;	//成功获取

	//------新手指引刘成------
	public static int TUTORAIL_STEP			= 1100;	//进入某步
	
	//------首次进入游戏内-------
	public static int FIRST_START			= 1200;	//首次进入游戏
	public static int FIRST_FINISH			= 1201;	//通关新手指引
	public static int FIRST_8BALL_1V1_START	= 1202;	//首次进入8号球单挑
	public static int FIRST_8BALL_1V1_FINISH	= 1203;	//首次完成8号球单挑
	public static int FIRST_8BALL_TOUR_START	= 1204;	//首次进入8号球锦标赛
	public static int FIRST_8BALL_TOUR_FINISH	= 1205;	//首次完成8号球锦标赛
	public static int FIRST_9BALL_START		= 1206;	//首次进入9号球单挑
	public static int FIRST_9BALL_FINISH		= 1207;	//首次完成9号球单挑
	
	//-------facebook事件----------
	public static int FACEBOOK_FIRST_LINK_SUCCESS = 1300;		//首次绑定facebook成功
	public static int FACEBOOK_SHARE			= 1301;		//点击分享界面
	
	//----------------统计充值--------------------

	public static int CHARGESOURCE 				= 10000;	//今天充值来源
	public static int	CHARGESOURCE_DIRECT		= 1;	//直接从充值点击充值
	public static int 	CHARGESOURCE_CUE		= 2;	//从球杆界面充值
	public static int	CHARGESOURCE_BOX		= 3;	//rewardBox
	public static int 	CHARGESOURCE_TABLE		= 4;	//桌布
	public static int 	CHARGESOURCE_8BALL1V1	= 5;	//8ball1v1充值频度
	public static int 	CHARGESOURCE_TOUR		= 6;	//8ball锦标赛充值频度
	public static int 	CHARGESOURCE_9BALL1V1	= 7;	//9ball1v1充值频度
	public static int 	CHARGESOURCE_SLOT		= 8;	//老虎机充值频度
	/// <summary>
	/// Read by Statis_ChargeSource at call time. Like CHARGESOURCE_OTHER, it starts at 0, so until
	/// it is set the charge event id is CHARGESOURCE itself, 10000.
	/// </summary>
	public static int	CUR_CHARGESOURCE;	//当前充值来源
	public static int	CHARGESOURCE_OTHER;	//默认

	public static int 	REQUEST					= 1;	//请求次数前缀
	public static int 	SUCCESS					= 2;	//成功次数前缀
	
	public static int	SHOW;	//展示
	
	public static void Statis_ChargeSource(int typeId)
	{
		// Charge sources are spaced ten apart above the base. With CUR_CHARGESOURCE set to
		// CHARGESOURCE_CUE (2), the event id is 10000 + 20 = 10020, and typeId is sent as the
		// value.
		int type = CHARGESOURCE + 10 * CUR_CHARGESOURCE;
		FlurryLogEvent(type, typeId);
	}
	
	/// <summary>
	/// This is the single exit for every event in this class. Each Statis_ method ends here and
	/// passes its pair unchanged to Platform.FlurryLogEvent.
	/// </summary>
	public static void FlurryLogEvent(int type, int value)
	{
		Platform.FlurryLogEvent(type, value);
	}
	
	/// <summary>
	/// Maps a Var item type to its purchase event. Types without a case, such as ITEM_TYPE_FRAGMENT
	/// (13), reach default and log nothing.
	/// </summary>
	public static void Statis_Buy_Item(int type, int id)
	{
		switch(type)
		{
		case Var.ITEM_TYPE_BOX:
			FlurryLogEvent(CUE_BOX_PURCHASE, id);
			break;
		case Var.ITEM_TYPE_CHAT:
			FlurryLogEvent(CHAT_PURCHASE, id);
			break;
		case Var.ITEM_TYPE_COIN:
			FlurryLogEvent(COIN_PURCHASE, id);
			break;
		case Var.ITEM_TYPE_CUE:
			FlurryLogEvent(CUE_PURCHASE, id);
			break;
		case Var.ITEM_TYPE_GEM:
			// The gem id is shifted down by 6 before logging, so an id of 8 is sent as 2.
			FlurryLogEvent(GEM_PURCHASE, id-6);
			break;
		case Var.ITEM_TYPE_GIF_PACKS:
			// Gift packs send two events: first the id shifted down by 12 (id 13 is sent as 1),
			// then the buyer's current level read from GameData.
			FlurryLogEvent(LTO_PURCAHSE_SUCCESS, id-12);
			FlurryLogEvent(LTO_PURCHASE_SUCCESS_LV, GameData.Instance().playerData.lv);
			break;
		case Var.ITEM_TYPE_ICON:
			FlurryLogEvent(ICON_PURCHASE, id);
			break;
		case Var.ITEM_TYPE_TABLE:
			FlurryLogEvent(TABLE_PURCHASE, id);
			break;
		default:
			break;
		}
	}
	//在线统计：对局开始
	public static void Statis_Mode_Start_OnLine(PoolData data)
	{
		// Match wait is the stored end stamp minus the start stamp, taken from the tournament pair
		// or the 1v1 pair depending on isTour. The long result is cast to int when logged.
		long matchTime = 0;
		if(data.isTour)
		{	  
			matchTime = data.matchEndTime_Tour - data.matchStartTime_Tour;
		}
		else
		{
			matchTime = data.matchEndTime_1v1 - data.matchStartTime_1v1;
		}

		// Shared settings object. The first-time flags are cleared on it below, so each FIRST_
		// event fires only while its flag is still true.
		SettingData setting = GameData.Instance().settingData;
		
		switch(data.poolType)
		{
			case PoolType.EIGHTBALL:
				if(data.isTour)
				{
					// Tournament matchmaking stats are sent only for round 0, so later rounds of
					// the same tournament add no match events.
					if(data.tourTurn == 0)
					{
						int value = 1;
						FlurryLogEvent(MODE_8BALL_TOUR_MATCH, value);
						FlurryLogEvent(MODE_8BALL_TOUR_MATCH_TIME, (int)matchTime);
					}
					if(setting.first8TourBallStart)
					{
						FlurryLogEvent(FIRST_8BALL_TOUR_START, 1);
						setting.first8TourBallStart = false;
					}
					// Packs sub-mode and round into one value. Sub-mode 2 in round 1 gives 10*2 +
					// 1 = 21.
					int value0 = 10*data.GetModeSubId() + data.tourTurn;
					FlurryLogEvent(MODE_8BALL_TOUR_START, value0);
				}
				else
				{
					FlurryLogEvent(MODE_8BALL_1V1_START, data.GetModeSubId());
					// The opponent is logged as 0 for an AI and 1 for a human.
					FlurryLogEvent(MODE_8BALL_1V1_MATCH, data.isOpponentAI?0:1);
					FlurryLogEvent(MODE_8BALL_1V1_MATCH_TIME, (int)matchTime);

					if(setting.first8BallStart)
					{
						FlurryLogEvent(FIRST_8BALL_1V1_START, 1);
						setting.first8BallStart = false;
					}
				}
				break;
			// Nine-ball has no tournament branch here. It sends the 1v1 events whatever isTour
			// holds, while matchTime above is still chosen by isTour.
			case PoolType.NINEBALL:
				FlurryLogEvent(MODE_9BALL_1V1_START, data.GetModeSubId());
				FlurryLogEvent(MODE_9BALL_1V1_MATCH, data.isOpponentAI?0:1);
				FlurryLogEvent(MODE_9BALL_1V1_MATCH_TIME, (int)matchTime);
				if(setting.first9BallStart)
				{
					FlurryLogEvent(FIRST_9BALL_START, 1);
					setting.first9BallStart = false;
				}
				break;
			default:
				break;
		}
	}

	//在线统计：对局完成
	public static void Statis_Mode_Result_OnLine(PoolData data)
	{
		// Finish events use the same value encoding as the start events, so a start and a finish
		// for the same sub-mode and round carry equal values. A win is logged as 1 and a loss as
		// 0.
		SettingData setting = GameData.Instance().settingData;
		switch(data.poolType)
		{
			case PoolType.EIGHTBALL:
				if(data.isTour)
				{
					int value = 10*data.GetModeSubId() + data.tourTurn;
					FlurryLogEvent(MODE_8BALL_TOUR_FINISH, value);
					if(setting.first8TourBallFinish)
					{
						FlurryLogEvent(FIRST_8BALL_TOUR_FINISH, 1);
						setting.first8TourBallFinish = false;
					}
				}
				else
				{
					FlurryLogEvent(MODE_8BALL_1V1_FINISH, data.GetModeSubId());
					FlurryLogEvent(MODE_8BALL_1V1_RESULT, data.isWin?1:0);
					
					if(setting.first8BallFinish)
					{
						FlurryLogEvent(FIRST_8BALL_1V1_FINISH, 1);
						setting.first8BallFinish = false;
					}
				}				
				break;
			case PoolType.NINEBALL:
				FlurryLogEvent(MODE_9BALL_1V1_FINISH, data.GetModeSubId());
				FlurryLogEvent(MODE_9BALL_1V1_RESULT, data.isWin?1:0);
				if(setting.first9BallFinish)
				{
					FlurryLogEvent(FIRST_9BALL_FINISH, 1);
					setting.first9BallFinish = false;
				}
				break;
			default:
				break;
		}
	}
	
	//离线统计：对局开始
	public static void Statis_Mode_Start_OffLine(PoolData data)
	{
		// Offline games send a count of 1 per start. Pool types other than eight-ball and
		// nine-ball send nothing.
		if(data.poolType == PoolType.EIGHTBALL)
		{
			if(!data.isOpponentAI)
			{
				FlurryLogEvent(MODE_8BALL_OFF_1V1, 1);
			}
			else
			{
				FlurryLogEvent(MODE_8BALL_OFF_1VC, 1);
			}
		}
		else if(data.poolType == PoolType.NINEBALL)
		{
			if(!data.isOpponentAI)
			{
				FlurryLogEvent(MODE_9BALL_OFF_1V1, 1);
			}
			else
			{
				FlurryLogEvent(MODE_9BALL_OFF_1VC, 1);
			}
		}
	}
	
	//统计排行榜查看次数
	public static void Statis_Rank_Click(int type)
	{
		// type is passed through unchanged as the value.
		FlurryLogEvent(RANK_CLICK, type);
	}
	
	//统计领取排名奖励情况
	public static void Statis_Rank_Reward(PoolData data)
	{
		// Reads the player's league level and region, plus the reward request's board type and
		// rank, from data. The type values 1, 2 and 4 tested below equal Var.TYPE_WORLD,
		// TYPE_REGION and TYPE_LEAGUE_LV.
		int lv = data.selfData.league_lv;
		int region = data.selfData.region;
		int type = data.rankRewardRequestType;
		int rank = data.rankRewardRequestRank;
		int value = 0;
		if(type == 2)	//地区排行
		{
			// Region 3 at rank 5 gives 10*(1000+3)+5 = 10035.
			value = 10*(1000+region)+rank;
		}
		else if(type == 1)	//世界排行
		{
			// Rank 7 gives 2007.
			value = 2000+rank;
		}
		else if(type == 4)	//同等级排行
		{
			// League level 3 at rank 2 gives 10*3+2 = 32.
			value = 10*lv+rank;
		}
		// Any other type leaves value at 0 and still sends a RANK_REWARD event.
		FlurryLogEvent(RANK_REWARD, value);
	}
}
