/*
 * Shows one purchase item and starts a purchase when it is tapped; ids 0 to 5 pick coin icons and
 * 6 to 11 pick gem icons.
 */
using UnityEngine;

public class PurchaseItem : MonoBehaviour
{
    const string mm = "You can't Purchase it ,\nBecause Your Level can't reach \n {0}";
    public int id;
    public UISprite adFree_UISprite;
    public UILabel num_UILabel;
    public UISprite price_UISprite;
    public UISprite icon_UISprite;

    public void Init(int id)
    {
        this.id = id;
    }

    public void UpdateUI()
    {
        // The first item of each set (ids 0 and 6) has its ad-free sprite hidden.
        if (id == 0 || id == 6)
        {
            Util3D.SetItemVisible(adFree_UISprite, false);
        }

        num_UILabel.text = "X " + PurchaseItemData.GetPurchaseItemDataById(id).m_Num;
        // Both sets share price sprites: id 8 gives suffix _2, the same as id 2.
        price_UISprite.spriteName = SpriteName.PURCHASE_PRICE + "_" + (id >= 6 ? id - 6 : id);
        if (id < 6)
        {
            icon_UISprite.spriteName = "Coin_icon" + id;
        }
        else
        {
            icon_UISprite.spriteName = "Gem_icon" + (id - 6);
        }
        SpriteName.UpdateSpriteOriginalSize(icon_UISprite);


    }

    public void OnBuy()
    {


        // With Var.TEST set, DealMgr grants the item directly instead of going through platform
        // billing; the statistic and the sound follow either way.
        if (Var.TEST)
        {
            DealMgr.Instance().BuyPurchaseItem(id);
        }
        else
        {
            Platform.Billing(id);
        }

        Flurry.Statis_ChargeSource(Flurry.REQUEST);
        AudioManager.PlaySound_Btn();
       
    }

    public string getStr(string t)
    {
        return t;
    }
    public string Get()
    {
        return getStr("");
    }


}
