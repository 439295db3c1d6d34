/*
 * Shows a reconnect button only while netData.playOnOffline is set; a press plays the button sound
 * and asks the menu scene to reconnect.
 */
using UnityEngine;

public class ConnectBtn : MonoBehaviour {

    public UIButton connectBtn;
    public UILabel state_UILabel;

	public ConnectBtn () {
	
	}

    public void UpdateUI()
    {
        NetData data=GameData.Instance().netData;
        if (data.playOnOffline)
        {
            Util3D.SetItemVisible(this,true);

            // While a reconnect attempt runs the button is disabled, and it stays so until
            // UpdateUI runs again with isBackConnecting cleared.
            if (data.isBackConnecting == true)
            {
                connectBtn.isEnabled = false;
                state_UILabel.text="Connecting...";

            }
            else
            {
                connectBtn.isEnabled = true;
                state_UILabel.text = "Connect";
            }
        }
        else
        {
            Util3D.SetItemVisible(this,false);
        }
    }

    public void OnConnect()
    {
        AudioManager.PlaySound_Btn();
        GameMgr.Instance().M_MenuSceneCtr.OffLine_Reconnect();
    }
}
