// Replaces NGUI's UIButton: a clickable widget that can be switched off. Switching it off
// switches off its object's BoxCollider (which takes the touches) when it has one; its normal
// sprite is shown on the sprite of its object while it is enabled.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    [SerializeField] string mNormalSprite;
    [SerializeField] bool mIsEnabled = true;

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            BoxCollider col = GetComponent<BoxCollider>();
            return col != null ? col.enabled : mIsEnabled;
        }
        set
        {
            mIsEnabled = value;
            BoxCollider col = GetComponent<BoxCollider>();
            if (col != null) col.enabled = value;
        }
    }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null && isEnabled) sprite.spriteName = value;
        }
    }
}
