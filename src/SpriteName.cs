/*
 * Maps game item kinds and match modes to NGUI sprite names and atlases, and applies them to a
 * UISprite. The three UpdateUISpriteName variants switch on an ITEM_KIND value and pick small,
 * normal or big artwork. Item kinds with numbered art build their name by appending the id to a
 * base name, such as "Box" + 2 giving "Box2". Each variant takes its atlas from
 * UIMgr2D.Instance(), so that manager must exist before any of them runs. SetSprite and
 * UpdateSpriteOriginalSize resize a sprite to its atlas entry's pixel size once the name is set.
 */
using UnityEngine;

public class SpriteName {

    #region ick
    public const string PAGE_DOWN = "Page_up";
    public const string PAGE_UP = "Page_down";
    #endregion

    /// <summary>
    /// Four sprite names, valid at indices 0 to 3.
    /// </summary>
    public static string[] CUE_LV_SPRITE_NAMES = new string[]
    {
        "C_sign",
        "B_sign",
        "A_sign",
        "S_sign"
    };

    #region Name
    /// <summary>
    /// These names are static fields, not const, so they can be reassigned at runtime; the methods
    /// below read them at each call.
    /// </summary>
    public static string PURCHASE_PRICE = "Price";
    public static string COIN = "Coin";
    public static string GEM = "GEM";
    public static string CUE = "Cue";
    public static string BOX = "Box";
    public static string Fragment = "Fragment";
    public static string ON_BTN = "On_BTN";
    public static string OFF_BTN = "Off_BTN";
    public static string LIGTH_BG = "Lightblue_BTN";
    public static string UNLIGTH_BG = "Lightgray_BTN";
    public static string FACEBOOK_CONNECTED = "Connected_BTN";
    public static string FACEBOOK_DISCONNECTED = "Disconnected_BTN";
    /// <summary>
    /// Prefix only; the Update methods append the avatar id, so "Avatar_" with id 5 becomes
    /// "Avatar_5".
    /// </summary>
    public static string AVATAR_ICON = "Avatar_";
    public static string TABLE = "Table_icon";
    public static string TABLE_NAME = "Table_name";
    public static string COIN_BIG = "Coin_icon0";
    public static string GEM_BIG = "Gem_icon0";
    public static string S_COIN = "S_Coins";
    public static string S_GEM = "S_Gem";
    public static string S_FRAGMENT = "S_Fragment";
    public static string S_CUE = "S_Cue";
    public static string SMALL_COLOR = "ball_icon0";
    public static string BIG_COLOR = "ball_icon14";
    public static string EIGHT_COLOR = "ball_icon7";

    #region Logo Names
    /// <summary>
    /// Sixteen names, valid for ids 0 to 15. Names repeat, so several ids share a sprite; ids 0 and
    /// 10 both give "Allin_icon".
    /// </summary>
    public static string[] logo_Names_8Ball_1v1 = new string[]
            {
                "Allin_icon",
                "Beginner_icon",
                "Junior_icon",
                "Nomal_icon",
                "Senior_icon",
                "Expert_icon",
                "Master_icon",
                "Grand_mastet_icon",
                "Epic_icon",
                "Legend_icon",
                "Allin_icon",
                "Junior_icon",
                "Nomal_icon",
                "Senior_icon",
                "Expert_icon",
                "Epic_icon",
            };
    /// <summary>
    /// Three names, valid for ids 0 to 2.
    /// </summary>
    public static string[] logo_Names_8Ball_Tour = new string[]
            {
                "Epic_icon",
                "Grand_mastet_icon",
                "Legend_icon",
            };
    /// <summary>
    /// Base name only; UpdateVsLogoName appends the id to it.
    /// </summary>
    public static string logo_Names_9Ball = "mode9ball_icon";
    #endregion
    public static string SHARE_ICON = "Share_icon";
    #endregion


    #region api

    /// <summary>
    /// Small-icon variant: coins, gems, fragments and cues use the "S_" names on the play atlas.
    /// Boxes, tables and avatars match the other two variants. A type with no case leaves the
    /// sprite untouched; a null sprite throws once a case assigns to it.
    /// </summary>
    public static void UpdateUISpriteName_S(int type,int id,UISprite sprite)
    {
        switch (type)
        {
            case (int)ITEM_KIND.COIN:
                sprite.spriteName = SpriteName.S_COIN;
                sprite.atlas = UIMgr2D.Instance().playAltas;
                break;
            case (int)ITEM_KIND.GEM:
                sprite.spriteName = SpriteName.S_GEM;
                sprite.atlas = UIMgr2D.Instance().playAltas;
                break;
            case (int)ITEM_KIND.BOX:
                // Concatenating the int appends its decimal digits to the base name.
                sprite.spriteName = SpriteName.BOX + id;
                sprite.atlas = UIMgr2D.Instance().menuAtlas;
                break;
            case (int)ITEM_KIND.FRAGMENT:
                sprite.spriteName = SpriteName.S_FRAGMENT + id;
                sprite.atlas = UIMgr2D.Instance().playAltas;
                break;
            case (int)ITEM_KIND.CUE:
                sprite.spriteName = SpriteName.S_CUE + id;
                sprite.atlas = UIMgr2D.Instance().playAltas;
                break;
            case (int)ITEM_KIND.TABLE:
                sprite.spriteName = SpriteName.TABLE + id;
                sprite.atlas = UIMgr2D.Instance().tableAltas;
                break;
            case (int)ITEM_KIND.Avatar:
                sprite.spriteName = SpriteName.AVATAR_ICON + id;
                sprite.atlas = UIMgr2D.Instance().iconAltas;
                break;
        }
    }
    /// <summary>
    /// Normal-size variant: coins and gems use the plain names on the menu atlas, fragments use the
    /// menu atlas, and cues use the items atlas.
    /// </summary>
    public static void UpdateUISpriteName(int type, int id, UISprite sprite)
    {
        switch (type)
        {
            case (int)ITEM_KIND.COIN:
                sprite.spriteName = SpriteName.COIN;
                sprite.atlas = UIMgr2D.Instance().menuAtlas;
                break;
            case (int)ITEM_KIND.GEM:
                sprite.spriteName = SpriteName.GEM;
                sprite.atlas = UIMgr2D.Instance().menuAtlas;
                break;
            case (int)ITEM_KIND.BOX:
                sprite.spriteName = SpriteName.BOX + id;
                sprite.atlas = UIMgr2D.Instance().menuAtlas;
                break;
            case (int)ITEM_KIND.FRAGMENT:
                sprite.spriteName = SpriteName.Fragment + id;
                sprite.atlas = UIMgr2D.Instance().menuAtlas;
                break;
            case (int)ITEM_KIND.CUE:
                sprite.spriteName = SpriteName.CUE + id;
                sprite.atlas = UIMgr2D.Instance().itemsAltas;
                break;
            case (int)ITEM_KIND.TABLE:
                sprite.spriteName = SpriteName.TABLE + id;
                sprite.atlas = UIMgr2D.Instance().tableAltas;
                break;
            case (int)ITEM_KIND.Avatar:
                sprite.spriteName = SpriteName.AVATAR_ICON + id;
                sprite.atlas = UIMgr2D.Instance().iconAltas;
                break;
        }
    }
    /// <summary>
    /// Big variant: differs from UpdateUISpriteName only for coins and gems, which take the
    /// "_icon0" names from the items atlas.
    /// </summary>
    public static void UpdateUISpriteName_B(int type, int id, UISprite sprite)
    {
        switch (type)
        {
            case (int)ITEM_KIND.COIN:
                sprite.spriteName = SpriteName.COIN_BIG;
                sprite.atlas = UIMgr2D.Instance().itemsAltas;
                break;
            case (int)ITEM_KIND.GEM:
                sprite.spriteName = SpriteName.GEM_BIG;
                sprite.atlas = UIMgr2D.Instance().itemsAltas;
                break;
            case (int)ITEM_KIND.BOX:
                sprite.spriteName = SpriteName.BOX + id;
                sprite.atlas = UIMgr2D.Instance().menuAtlas;
                break;
            case (int)ITEM_KIND.FRAGMENT:
                sprite.spriteName = SpriteName.Fragment + id;
                sprite.atlas = UIMgr2D.Instance().menuAtlas;
                break;
            case (int)ITEM_KIND.CUE:
                sprite.spriteName = SpriteName.CUE + id;
                sprite.atlas = UIMgr2D.Instance().itemsAltas;
                break;
            case (int)ITEM_KIND.TABLE:
                sprite.spriteName = SpriteName.TABLE + id;
                sprite.atlas = UIMgr2D.Instance().tableAltas;
                break;
            case (int)ITEM_KIND.Avatar:
                sprite.spriteName = SpriteName.AVATAR_ICON + id;
                sprite.atlas = UIMgr2D.Instance().iconAltas;
                break;
        }
    }

    /// <summary>
    /// Looks up the sprite's current name in its current atlas, so call it after setting both. If
    /// the name is not found, the data is null and the width and height stay as they were.
    /// </summary>
    public static void UpdateSpriteOriginalSize(UISprite sprite)
    {
        UISpriteData data = sprite.GetAtlasSprite();
        if (data != null)
        {
            sprite.width = data.width;
            sprite.height = data.height;
        }
    }

    /// <summary>
    /// Uses the literal values 0 and 1 rather than ITEM_KIND casts. Any other type returns an empty
    /// string instead of a name.
    /// </summary>
    public static string GetSpriteNameByType_Big(int type)
    {
        switch(type)
        {
            case 0:
                return COIN_BIG;
            case 1:
                return GEM_BIG;
        }
        return string.Empty;
    }

    /// <summary>
    /// Does nothing for a null sprite, and never changes the atlas, so spriteName must already
    /// exist in the sprite's current atlas.
    /// </summary>
    public static void SetSprite(UISprite sprite, string spriteName)
    {
        if (sprite == null)
        {
            return;
        }
        sprite.spriteName = spriteName;
        // Read after the name is assigned, so the size comes from the new entry; a missing entry
        // keeps the old size.
        UISpriteData data = sprite.GetAtlasSprite();
        if (data != null)
        {
            sprite.width = data.width;
            sprite.height = data.height;
        }

    }

    /// <summary>
    /// Type 0 and type 1 index fixed arrays, so an id outside 0–15 or 0–2 throws
    /// IndexOutOfRangeException. Type 2 appends the id to the 9-ball base name, for example id 1
    /// gives "mode9ball_icon1". Any other type leaves the sprite unchanged.
    /// </summary>
    public static void UpdateVsLogoName(int type,int id,UISprite sprite)
    {
        switch (type)
        {
            case 0:
                sprite.spriteName = logo_Names_8Ball_1v1[id];
                sprite.atlas = UIMgr2D.Instance().menuAtlas;
                break;
            case 1:
                sprite.spriteName = logo_Names_8Ball_Tour[id];
                sprite.atlas = UIMgr2D.Instance().menuAtlas;
                break;
            case 2:
                // The 9-ball logo comes from the play atlas, while both 8-ball modes use the menu
                // atlas.
                sprite.spriteName = logo_Names_9Ball + id;
                sprite.atlas = UIMgr2D.Instance().playAltas;
                break;
        }
    }
    #endregion
}
