/*
 * Runs the top HUD's two player badges plus a score, coin or round display. UpdateUI highlights
 * the player whose turn it is and fills that player's time bar, unless SetAllInvalid has latched
 * the group gray. Tapping a badge opens that player's info dialog in net games, and opponent chat
 * arrives through ShowOppoChat.
 */
using UnityEngine;

public class RoleGroupCtr : MonoBehaviour
{
	public UILabel score_UILabel;
	public UIWidget coin_UIWidget;
	public UILabel turn_UILabel;
	
	public PlayRoleCtr playRole1Ctr;
	public PlayRoleCtr playRole2Ctr;
	
	public SimpleBtn playRole1Btn;
	public SimpleBtn playRole2Btn;
	
	/// <summary>
	/// Set by SetAllInvalid and cleared by SetAllValid or Init; while it is set, UpdateUI keeps
	/// both badges dimmed.
	/// </summary>
	bool m_IsAllGray=false;

	
	public bool M_IsAllGray 
	{
		get
		{
			return m_IsAllGray;
		}
		set
		{
			m_IsAllGray=value;
		}
	}

	void Awake()
	{
		playRole1Btn.Callback_Click=OnShowSelfInf;
		playRole2Btn.Callback_Click=OnShowOppoInf;
	}

	void Start()
	{

	}

	void Update ()
	{
	}
	
	public void UpdateUI()
	{
		if(m_IsAllGray)
		{
			SetAllGray();
			return;
		}
		
		RunningData rd=GameData.Instance().runningData;
		// Only player ids 0 and 1 are handled, and any other id leaves the badges unchanged. The
		// waiting player's bar is emptied.
		if(rd.curPlayId==0)
		{
			playRole1Ctr.UpdateUI_TimeProgress(rd.RoundTimePrecent);
			playRole2Ctr.UpdateUI_TimeProgress(0);
			
			playRole1Ctr.SetHighLight(true);
			playRole2Ctr.SetHighLight(false);
		}
		else if(rd.curPlayId==1)
		{
			playRole2Ctr.UpdateUI_TimeProgress(rd.RoundTimePrecent);
			playRole1Ctr.UpdateUI_TimeProgress(0);
			
			playRole2Ctr.SetHighLight(true);
			playRole1Ctr.SetHighLight(false);
		}
	}

	public void UpdateScore()
	{
		// Shows the score in the turn label in place of the coin, for example "3 - 1".
		if(!this.gameObject.active)
		{
			return;
		}
		Util3D.SetItemVisible(coin_UIWidget,false);
		Util3D.SetItemVisible(turn_UILabel,true);
		
		RunningData rd=GameData.Instance().runningData;
		
		turn_UILabel.text=rd.play1Score+" - "+rd.play2Score;
	}
	
	public void UpdateUI_Coin()
	{
		PoolData pd=GameData.Instance().poolData;
		// Equals not a tour or tour turn 2. The coin shows outside tours and in tour turn 2;
		// otherwise the round label shows, for example "Round1" for turn 0.
		bool isCoin=(!pd.isTour || (pd.isTour && pd.tourTurn==2));
		Util3D.SetItemVisible(this.coin_UIWidget,isCoin);
		Util3D.SetItemVisible(this.turn_UILabel,!isCoin);
		
		score_UILabel.text=MathUtil.GetNumByUnit(pd.GetWinCoin())+string.Empty;
		turn_UILabel.text="Round"+(pd.tourTurn+1);
	}

	public void Init()
	{
		m_IsAllGray=false;
		this.playRole1Ctr.Init();
		this.playRole2Ctr.Init();
	}

	public void _Reset()
	{
		Init();
		// Net games show the coin or round, and local games show the score.
		if(GameData.Instance().poolData.isNetVs)
		{
			UpdateUI_Coin();
		}
		else
		{
			UpdateScore();
		}
		
		UpdateVsPlayInof();
	}
	
	public void UpdateVsPlayInof()
	{
		playRole1Ctr.UpdateUI(true);
		playRole2Ctr.UpdateUI(false);
	}

	public void SetAllInvalid()
	{
		m_IsAllGray=true;
		SetAllGray();
	}

	public void SetAllValid()
	{
		// Clears the latch only, so the badges stay dimmed until the next UpdateUI.
		m_IsAllGray=false;
	}

	void SetAllGray()
	{
		playRole1Ctr.UpdateUI_TimeProgress(0);
		playRole2Ctr.UpdateUI_TimeProgress(0);
		
		playRole1Ctr.SetHighLight(false);
		playRole2Ctr.SetHighLight(false);
	}

	public void OnShowSelfInf()
	{
		if(!GameData.Instance().poolData.isNetVs)
		{
			return;
		}
		PlayerData data=GameData.Instance().poolData.selfData;
		// Type 0 selects the self view of the dialog and type 1 the opponent view.
		int type=0;
		UIMgr2D.Instance().playPanelCtr.ShowPlayerInfDlg(1.0f,data,type);
		AudioManager.PlaySound_Btn();
	}
	public void OnShowOppoInf()
	{
		if(!GameData.Instance().poolData.isNetVs)
		{
			return;
		}
		PlayerData data=GameData.Instance().poolData.opponentData;
		int type=1;
		UIMgr2D.Instance().playPanelCtr.ShowPlayerInfDlg(1.0f,data,type);
		UIMgr2D.Instance().playPanelCtr.helpInfoGroupCtr.HandleCurTip(Var.HELP_OPPOSTATE);
		AudioManager.PlaySound_Btn();
	}
	
	public void OnTalk()
	{
		UIMgr2D.Instance().playPanelCtr.chatSelectGroupCtr.Show();
		UIMgr2D.Instance().playPanelCtr.helpInfoGroupCtr.HandleCurTip(Var.HELP_CHAT);
		AudioManager.PlaySound_Btn();
	}
	
	public void ShowOppoChat(int id)
	{
		if(GameMgr.Instance().IsInPlay())
		{
			// Chat outside play and unknown chat ids are dropped.
			ChatData cd=ChatData.GetChatDataById(id);
			if(cd != null)
			{
				playRole2Ctr.Chat(cd.m_Talking);
			}
		}
	}
}
