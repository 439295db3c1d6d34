// Replaces NGUI's UIInput: a text field. characterLimit is the most characters it takes (0: no
// limit); SaveValue stores the value in PlayerPrefs under savedAs, the key it was given in the
// scene, when it has one.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public int characterLimit;
    public string savedAs;

    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; }
    }

    public void SaveValue()
    {
        if (!string.IsNullOrEmpty(savedAs)) PlayerPrefs.SetString(savedAs, mValue);
    }
}
