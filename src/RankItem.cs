/*
 * Draws one pooled leaderboard row. RankGroupCtr sets id to the zero-based rank index and calls
 * UpdateUI, which picks the rank badge and the stripe colour from it and fills the entry's fields.
 * The entry is kept so OnRoleInfo can open that player's info dialog.
 */
using UnityEngine;

public class RankItem : ScrollItem {

    public UISprite bg_UISprite;
    public UILabel rankId_UILabel;
    public UISprite rankId_UISprite;
    public UILabel lv_UILabel;
    public UILabel name_UILabel;
    public UILabel weeklyWinnings_UILabel;
    public UISprite flag_UISprite;

    private WeekScoreItem item;

    public void UpdateUI(WeekScoreItem item)
    {
        this.item = item;
        // Ranks past the top three use a one-based label, so id 9 shows "#10".
        if (this.id < 3)
        {
            Util3D.SetItemVisible(rankId_UILabel, false);
            Util3D.SetItemVisible(rankId_UISprite, true);
            // Top three get medal sprites: rank 0 gives "no1_Icon", rank 2 gives "no3_Icon".
            rankId_UISprite.spriteName = "no" + (id + 1) + "_Icon";
        }
        else
        {
            Util3D.SetItemVisible(rankId_UILabel, true);
            Util3D.SetItemVisible(rankId_UISprite, false);
            rankId_UILabel.text = "#" + (this.id + 1);
        }

        // Stripes alternate by rank index: even indexes use bg1 and odd ones bg2.
        if (id % 2 == 0)
        {
            bg_UISprite.spriteName = "Gray_bar_bg1";
        }
        else
        {
            bg_UISprite.spriteName = "Gray_bar_bg2";
        }
        lv_UILabel.text = item.lv;
        name_UILabel.text = item.name;
        weeklyWinnings_UILabel.text = item.str_weeklyWinnings;

        int region = item.region;
        flag_UISprite.spriteName = CountryData.GetIconNameById(region);
    }

    public void OnRoleInfo()
    {
        // Writes the row's id and name into the shared otherPlayerData before opening the dialog,
        // passing 2 as its from value.
        PlayerData otherPlayerdata = GameData.Instance().netData.otherPlayerData;

        otherPlayerdata.id = this.item.id;
        otherPlayerdata.name = this.item.name;
        int from = 2;
        Debug.Log(" id=" + otherPlayerdata.id);
        UIMgr2D.Instance().menuPanelCtr.PlayerInfDlgShow(1f, otherPlayerdata, from);
        AudioManager.PlaySound_Btn();

    }
}
