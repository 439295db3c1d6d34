// Replaces NGUI's UILabel: a widget showing a text.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    // Sets the shared measuring state of NGUIText to this label's own scale and width.
    public void UpdateNGUIText()
    {
        NGUIText.fontScale = 1f;
        NGUIText.rectWidth = mWidth;
    }
}
