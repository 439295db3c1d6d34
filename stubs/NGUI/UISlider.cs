// Replaces NGUI's UISlider: a bar whose value runs from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
