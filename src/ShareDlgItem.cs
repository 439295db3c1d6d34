/*
 * One share entry. UpdateUI stores its ShareData id and either hides the entry for -1 or fills its
 * text and icon and re-enables its button. OnShare posts the entry through Platform and logs it.
 */
using UnityEngine;

/*
 * 分享子项
 */

public class ShareDlgItem : MonoBehaviour {


    /// <summary>
    /// 分享id
    /// </summary>
    public int id;

    //UI
    public UISprite icon_UISprite;
    public UILabel dsp_UILabel;
    public UIButton shareBtn;


    private int  m_shareContentId;

    public void  UpdateUI(int shareContentId)
    {
        m_shareContentId = shareContentId;

        if (shareContentId == -1)
        {
            Util3D.SetItemVisible(this, false);
            
        }
        else
        {
            dsp_UILabel.text = ShareData.GetDataById(shareContentId).GetDsp();
            // The icon name is the SHARE_ICON prefix followed by the icon id.
            icon_UISprite.spriteName = SpriteName.SHARE_ICON + ShareData.GetDataById(shareContentId).GetIconId();

            shareBtn.isEnabled = true;
        }
       

    }



    public void OnShare()
    {
        AudioManager.PlaySound_Btn();

        ShareData shareData = ShareData.GetDataById(m_shareContentId);
      
        string title = shareData.m_Title;
        string sepText = shareData.GetDsp();

        // Integer Random.Range excludes the upper bound, so rd is 0 or 1 and each extra text is
        // picked about half the time.
        int rd = Random.Range(0, 2);
        string name = (rd == 0 ? shareData.m_AddDsp1 : shareData.m_AddDsp2);


        Platform.FacebookShare(m_shareContentId, title, sepText, name);

        // Stays disabled until the next UpdateUI, so each showing allows one share.
        shareBtn.isEnabled = false;

        Flurry.FlurryLogEvent(Flurry.FACEBOOK_SHARE, m_shareContentId);
        
         
    }
}
