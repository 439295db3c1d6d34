/*
 * Closes the settings dialog's credits view when a press on the credits content is released; the
 * press itself does nothing.
 */
using UnityEngine;

public class CreditContentCtr : MonoBehaviour
{
	public SettingDlgCtr 	dlgCtr;
	public UILabel			credit_UILabel;
	/// <summary>
	/// Called with true when the press starts and with false when it ends.
	/// </summary>
	public void OnPress(bool state)
    {
        if (state)
        {
            TouchDown();
        }
        else
        {
            TouchUp();
        }
    }
	
	//按下
    void TouchDown()
    {

	}

    //放开
    void TouchUp()
    {
		dlgCtr.CloseCredit();
	}
}
