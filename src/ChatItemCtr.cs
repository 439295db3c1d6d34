/*
 * Shows one chat phrase as a selectable row: UpdateUI sets the text and sizes the label, pressing
 * highlights the row, and a click sends the phrase to a networked human opponent, closes the
 * selector and passes the phrase to playRole1Ctr.
 */
using UnityEngine;

public class ChatItemCtr : MonoBehaviour {

    public int id;
    public UILabel dsp_UILabel;
    public UISprite bg_UISprite;

    int minWidth = 152;

    Color black = new Color(0.1f, 0.1f, 0.1f, 1f);

    public void UpdateUI(int id, string dsp)
    {
        this.id = id;
        this.dsp_UILabel.text = dsp;

        UnlightBg();

        Layout(dsp);
    }

   public void Layout(string s)
	{
        NGUIText.fontScale = 1f;
        
        // Label width is the printed width plus 10, kept between 152 and 500, and it shifts right
        // by half the extra: printed width 250 gives width 260 and x = 54 + 4 = 58.
        int w = (int)(NGUIText.CalculatePrintedSize(s).x * 1.0f)+10;
        dsp_UILabel.width = Mathf.Clamp(w, minWidth, 500);

        int offsetx = (dsp_UILabel.width - minWidth)/2;
        Vector3 pos = dsp_UILabel.transform.localPosition;
        pos.x = offsetx + 4;
        dsp_UILabel.transform.localPosition = pos;

    }

    void LightBg()
    {
        Util3D.SetItemVisible(bg_UISprite, true);
        dsp_UILabel.color = black;
    }

    void UnlightBg()
    {
        Util3D.SetItemVisible(bg_UISprite, false);
        dsp_UILabel.color = Color.white;
    }

    public void OnPress(bool state)
    {
        if (state)
        {
            OnTouchDown();
        }
        else
        {
            OnTouchUp();
        }
    }

    public void OnTouchDown()
    {
        LightBg();
    }

    public void OnTouchUp()
    {
        UnlightBg();
    }

    public void OnClick()
    {
        PoolData data = GameData.Instance().poolData;
        // Only a network game against a non-AI opponent sends the chat id.
        if (data.isNetVs && !data.isOpponentAI)
        {
            DealMgr.Instance().Chat(id);
        }

        UIMgr2D.Instance().playPanelCtr.chatSelectGroupCtr.Hide();

        ChatData chatData = ChatData.GetChatDataById(id);
        if (chatData != null)
        {
            UIMgr2D.Instance().playPanelCtr.roleGroupCtr.playRole1Ctr.Chat(chatData.m_Talking);
        }
    }

    
}
