// Replaces NGUI's SpringPanel: moves a panel's transform to a target local position over the next
// frames, each frame closing the gap by 1 - e^(-strength * dt) (unscaled time), and shifts the
// panel's clip offset the other way so the visible area stays; it stops on arrival.
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        float k = 1f - (float)Math.Exp(-strength * RealTime.deltaTime);
        Vector3 after = before + (target - before) * k;
        if ((target - after).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        t.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
            panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
