// Replaces NGUI's UIAtlas and UISpriteData: an atlas is a list of named sprites, each with its
// pixel size and the padding around it.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData s in mSprites)
            if (s.name == name) return s;
        return null;
    }
}

public class UISpriteData
{
    public string name;
    public int width;
    public int height;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;
}
