using System;
using System.Reflection;

/// <summary>
/// This ConnectState is in the global namespace. MMNet.ConnectState has the same name but different
/// members, so code inside MMNet resolves to its own enum.
/// </summary>
public enum ConnectState {NONE = -1, SUCCESS=0, FAILED =1, RUNNING =2}
public enum DisConnectReason {NONE = 0, SERVER_UNREACHABLE=1, BAD_NET=2}
public enum LoginState {NONE = -1, SUCCESS=0, FAILED =1, RUNNING =2}
public enum SyncState {NONE = -1, SUCCESS=0, FAILED =1, RUNNING =2}
public enum MatchState {NONE = -1, SUCCESS=0, FAILED =1, RUNNING =2}
public enum ReMatchState {NONE = -1, SUCCESS=0, FAILED =1, RUNNING =2}
/// <summary>
/// READY, PLAY and PAUSE take 0, 1 and 2 implicitly after EMPTY = -1.
/// </summary>
public enum PlayState {EMPTY = -1, READY, PLAY, PAUSE}
public enum GameResultState {EMPTY = -1, VICTORY = 0, FAILED=1, OTHER=2}
/// <summary>
/// The values rise with quality, so numeric comparisons order the states from NONE (0) to BEST (4).
/// </summary>
public enum NetQualityState {NONE = 0, WORST = 1, BAD = 2, GOOD = 3, BEST = 4}
public enum DynamicEffectType {EMPTY = -1, COIN}
/// <summary>
/// The levels are 100 apart, leaving room for values in between. Comparisons should use the order,
/// not consecutive integers.
/// </summary>
public enum Quality
{
	Worst = 0,
	Low = 100,
	Medium = 200,
	High = 300,
}

public enum Notification {Energy, DailyReward, HintLogin}

public enum SceneState
{
	EMPTY = -1,
	MENU = 0,
	ENDLESS = 1,
	STORY = 2,
	PLAY = 3,
	ANIMATION = 4,
	LOADING = 5
}

public interface PoolAI
{
	void think(RoundState roundstate, PoolBall[] balls, bool specTargetPocket);
	float getAngle();
	float getStrength();
	void thinkFreeball(RoundState roundstate, PoolBall[] balls, bool specTargetPocket);
	float getTarX();
	float getTarY();
}
public interface IIRule
{
	//积分
	void setLose(RoundState rs);
	void setWin(RoundState rs);

	//获取桌子宽度
	float getTableWidth();
	//获取桌子高度
	float getTableHeight();
	//获取球半径
	float getBallRadius();
	//击球力量
	float getForce();
	//滚动力量
	float getRollForce();
	//球进洞重力场强度
	float getHoleGravity();
	
	//设置当前玩家
	void setCurrentPlayer(RoundState rs, int player);
	//获取球数量  (球ID)
	int getBallCount();
	//获取球ID对应图片贴图
	UnityEngine.Texture getBallTexture(int ballid);

	//重设球位置
	void resetBalls(PoolBall[] balls, PoolHole[] holes);
	//获取环境阴影贴图
	UnityEngine.Texture getShadowTexture();
	//获取瞄准限制线的亮色
	UnityEngine.Texture getHighlightTexture();
	//获取瞄准限制线的暗色
	UnityEngine.Texture getTargetTexture();

	//获取桌面障碍物数量
	int getBlockerCount();
	//重置桌面障碍物
	void resetBlockers(PoolBlocker[] blockers);

	//获取桌子洞数量
	int getHoleCount();
	//重置桌子洞
	void resetHoles(PoolHole[] holes);

	/// <summary>
	/// Together with getPlayerType, this is indexed by player id. The valid range is left to each
	/// rule.
	/// </summary>
	int getPlayerCount();
	int getPlayerType(int playerid);


	//获取目标球瞄准判定ID 每关自己定义
	int getAimTarget(RoundState state);
	//判断目标ID球是否可击打
	bool isAvailableTarget(RoundState state, PoolBall[] balls, int id);
	//判断自由球能否放置到桌面
	bool canPut(PoolBall[] balls, int ind, float x, float y);
	//创建游戏难度状态
	RoundState createRoundState();
	//重置游戏难度状态
	void resetRoundState(RoundState state);
	//重置玩家回合状态
	void resetRoundStateData(RoundState state);
	//获取玩家点击时自动瞄准的球ID
	int getClickTarget(RoundState state);
	//获取初始瞄准角度
	float getDefaultAimAngle();
	//获取最小击打力度
	float getMinStrength();
	//获取最大击打力度
	float getMaxStrength();
	//玩家点击事件
	void onClick(RoundState state, PoolBall[] balls);
	//击球回合结束逻辑
	void onRoundOver(RoundState state, PoolBall[] balls, PoolHole[] holes);
	//击球回合由于超时结束
	void onTimeOver(RoundState state, PoolBall[] balls);

	// 玩家进球逻辑
	bool onPotBall(RoundState roundstate, int ballid, PoolBall[] balls, PoolHole hole);
	//击球回合开始
	void newMatch(RoundState roundstate, PoolBall[] balls, PoolHole[] holes);

	//玩家撞球
	void onHitBall(RoundState roundstate, int ballid1, int ballid2, PoolBall[] balls);

	//玩家撞击障碍物
	void onHitBlocker(RoundState roundstate, int ballid, int blockerid, PoolBall[] balls, PoolBlocker[] blockers);

	//玩家放置自由球成功
	void onPutFreeball(RoundState roundstate, PoolBall[] balls, int ballid);

	/// <summary>
	/// Each rule supplies its own PoolAI. A caller calls think or thinkFreeball first and then
	/// reads the results back through the getters.
	/// </summary>
	PoolAI getAI();

	//判断自由球放置区域是否合法
	bool checkFreeballArea(RoundState state, PoolBall ball0);

	//是否显示红色方框
	bool showTargetSign(RoundState state);

	void checkBallPosition(PoolBall ball);
}
public interface IPanel
{
	bool IOnBackHide();
	void IOnBackShow();
	bool IShow(bool animation);
	bool IHide(bool animation);

}
public interface IPoolRule
{
	void InitPos();
	void SwapPos();

	int GetBallCount();
	float[] GetBallPos();

}

public interface IPoolable
{
	 void IReset();
	 void IDestory();

}
namespace com.zenradex.proto
{
	/// <summary>
	/// Numbering starts at 1, so 0 is not a valid phase.
	/// </summary>
	public enum GameEnum
	{
		PLACEBALL = 1,
		AIM = 2,
		ADJUSTSPIN = 3,
		SHOOT = 4
	}
}

public interface INetMessageCallback
{
	/// <summary>
	/// Accept lets a callback select the api codes it handles.
	/// </summary>
	bool Accept(int api);
	void HandleMessage(MMNet.NetMessage responseMsg);
}
public interface RuleListener
{
	void OnPotBall(PoolBall ball);
	void OnRoundOver();
	void ConfirmCamp();
	void SwitchPlayer();
	void OnWin(int playId);
	void Tip(String dsp);
	void OnContinueTurn();
}
public interface SocketCallBack
{
	/// <summary>
	/// The response api code is checked here, separately from the request/response pair passed to
	/// socketCallBack.
	/// </summary>
	bool accept(int response_apicode);
	void socketCallBack(TRequestMessage request,TResponseMessage response);
}
public interface TcpCallBack
{
	
	void onMessageReceived(int api, byte[] msg);
	void onConnectionLost();
	
}
namespace MStateMachine
{
	/// <summary>消息， 不管是对物体发送消息还是从物体接收消息，都封装在结构体中
	/// </summary>
	public struct Message
	{
		public int sender;
		public int receiver;
		public MessageType msg;
		public double dispatchTime;
		public System.Object extraInfo;
	}
	public enum MessageType
	{
		MSG_SLEEP,
		MSG_WORK,
		MSG_GOHOME,
		MSG_GOHOMEOK,
		MSG_GOOUT,
		MSG_GOOUTOK
	}
}

namespace MMNet
{
	//net connect
	public enum ConnectState
	{
		NONE = -1,
		CONNECTEDSUCESS = 0,
		CONNECTEDFAILED = 1,
		CONNNECTING = 2
	}
}

/// <summary>
/// IsField tells whether Info is a field or a property. Type holds the member's value type.
/// </summary>
internal struct PropertyMetadata
{
	public MemberInfo Info;
	public Boolean IsField;
	public Type Type;
}

namespace CBehaviorTree
{
	// status
	public enum BevRunningStatus
	{
		/// <summary>
		/// Executing and Finish take 0 and 1. The error transition is explicitly -1, so it sits
		/// outside that range.
		/// </summary>
		k_BRS_Executing,
		k_BRS_Finish,
		k_BRS_ERROR_Transition = -1,
	};

	// type
	public enum E_ParallelFinishCondition
	{
		/// <summary>
		/// Numbering starts at 1, and AND follows as 2.
		/// </summary>
		k_PFC_OR = 1,
		k_PFC_AND,
	}

	public enum E_TerminalNodeStaus
	{
		/// <summary>
		/// Ready is 1, so a zero value is not a defined node status.
		/// </summary>
		k_TNS_Ready = 1,
		k_TNS_Running,
		k_TNS_Finish,
	}

}

namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the tweener's state doesn't match the desired state.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do not do anything.
		/// </summary>

		DoNothing,

		/// <summary>
		/// The tween will be enabled and set to 'forward' direction if necessary.
		/// </summary>

		EnableThenPlay,
	}

	/// <summary>
	/// What to do after the tween has started playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Animated widgets will be disabled when the tweener is reversed.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Animated widgets will not be disabled.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Animated widgets will be disabled when the tweener is played forward.
		/// </summary>

		DisableAfterForward = 1,
	}

	/// <summary>
	/// Which way to play the tween.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse existing direction.
		/// </summary>

		Reverse = -1,
		/// <summary>
		/// Reverse and Forward are -1 and 1, so a direction value can be used as a sign. Toggle is
		/// 0.
		/// </summary>
		Toggle = 0,

		/// <summary>
		/// Play the tween forward.
		/// </summary>

		Forward = 1,
	}

	/// <summary>
	/// Condition that must be met in order for the tween to play.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
