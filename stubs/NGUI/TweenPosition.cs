// Replaces NGUI's TweenPosition: tweens the position of its object, local or (worldSpace) world.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    protected override void OnUpdate(float factor)
    {
        Vector3 v = from + (to - from) * factor;
        if (worldSpace) transform.position = v;
        else transform.localPosition = v;
    }
}
