/*
 * Shows the loading screen with a tip and a progress bar. UpdateUI_Progress drives both the slider
 * and a bar sprite up to 694 units wide, keeps a glow sprite at the bar's end, and hides the
 * platform splash on the second progress update after Show.
 */
using UnityEngine;

public class LoadingPanelCtr : MonoBehaviour {

    public UISlider progress_Slider;
    public UILabel tips_UILabel;
    public UISprite progress_UISprite;
    public UISprite light_UISprite;
    Vector3 pos = Vector3.zero;

    int w = 694;
    int x = -347;

	void Start () {
	
	}
	
	void Update () {
	}

    public void Show()
    {
        Util3D.SetItemVisible(this,true);

        progress_Slider.value = 0f;
        tips_UILabel.text = LoadingTipManager.Instance().GetTip();
        progressWidth = progress_UISprite.width;
        Util3D.SetItemVisible(light_UISprite, false);

        hideSplash = true;
        delayCount = 0;
    }

    public void Hide()
    {
        Util3D.SetItemVisible(this, false);
    }

    public void UpdateUI_Progress(float value)
    {
        progress_Slider.value = value;

        // Worked example: a value of 0.5 gives f = 347, so the bar is 347 wide and the glow sits
        // at x = -347 + 347 - 6 = -6. The glow only appears once f passes half of its own width.
        float f=value*w;
        progress_UISprite.width = (int)f;
        pos = light_UISprite.transform.localPosition;
        pos.x = x + f - 6;
        if (f > light_UISprite.width * 0.5f)
        {
            Util3D.SetItemVisible(light_UISprite,true);
        }
        light_UISprite.transform.localPosition = pos;

        if (delayCount == 0)
        {
            delayCount++;
        }
        else if(delayCount==1&&hideSplash)
        {
            Platform.hideSplash();
            hideSplash = false;
        }
    }

    private bool hideSplash;
    private int delayCount=0;
    int progressWidth;
}
