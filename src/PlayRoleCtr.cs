/*
 * Shows one player's badge in the play HUD: name, level, icon, turn-time bar and chat bubble. The
 * role group drives it by choosing the self or opponent slot, highlighting the active player and
 * filling the bar.
 */
using UnityEngine;

public class PlayRoleCtr : MonoBehaviour
{
	public UISprite time_UISprite;
	public UISprite play_UISprite;
	public UISprite play_Lv_UISprite;
	public UILabel play_Name_UILabel;
	public UILabel lv_Num_UILabel;
	public UISprite icon_UISprite;
	
	public PlayChatGroupCtr chatGroupCtr;
	
	public void UpdateUI(bool isSelf)
	{
		PoolData pd=GameData.Instance().poolData;
		// The self badge reads index 0 and player 1's name, and the opponent badge reads index 1
		// and player 2's name.
		if(isSelf)
		{
			play_Name_UILabel.text=pd.GetVsPlayer1Name();
			lv_Num_UILabel.text=pd.GetVsPlayerLv(0)+string.Empty;
			int iconId=pd.GetVsIcon(0);
			SpriteName.UpdateUISpriteName(14,iconId,icon_UISprite);
		}
		else
		{
			play_Name_UILabel.text=pd.GetVsPlayer2Name();
			lv_Num_UILabel.text=pd.GetVsPlayerLv(1)+string.Empty;
			int iconId=pd.GetVsIcon(1);
			SpriteName.UpdateUISpriteName(14,iconId,icon_UISprite);
		}
		
	}
	
	public void SetHighLight(bool light)
	{
		// Unlit parts turn grey or black, and lit ones return to white.
		play_UISprite.color= (light)?Color.white:Color.grey;
		play_Lv_UISprite.color=(light)?Color.white:Color.black;
		
		play_Name_UILabel.color=(light)?Color.white:Color.grey;
		lv_Num_UILabel.color=(light)?Color.white:Color.gray;
		
		icon_UISprite.color=(light)?Color.white:Color.black;
	}
	
	public void UpdateUI_TimeProgress(float progress)
	{
		time_UISprite.fillAmount=progress;
	}
	
	public void Chat(string content)
	{
		chatGroupCtr.Show(0.5f,content);
	}

	public void Init()
	{
		Util3D.SetItemVisible(chatGroupCtr,false);
	}
}
