using UnityEngine;

/// <summary>
/// Button whose owner sets what it does: NGUI's press sends Callback_TouchDown and its click
/// sends Callback_Click. Unset callbacks are skipped.
/// </summary>
public class SimpleBtn : MonoBehaviour {

	public delegate void Callback();
	public Callback Callback_TouchDown;
	public Callback Callback_Click;

	public UISprite bg_UISprite;

	void OnPress(bool state)
	{
		if(state && Callback_TouchDown != null)
		{
			Callback_TouchDown();
		}
	}

	void OnClick()
	{
		if(Callback_Click != null)
		{
			Callback_Click();
		}
	}
}
