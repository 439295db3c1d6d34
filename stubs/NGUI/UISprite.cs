// Replaces NGUI's UISprite: a widget showing one sprite of an atlas, possibly partly filled.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;
    [SerializeField] float mFillAmount = 1f;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    // 0..1
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    // The atlas entry of the sprite shown; null when there is no atlas or no such sprite.
    public UISpriteData GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }
}
