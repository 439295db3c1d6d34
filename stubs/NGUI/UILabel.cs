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
}
