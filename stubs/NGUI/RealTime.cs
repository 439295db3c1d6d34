// Replaces NGUI's RealTime: frame time that ignores the time scale, from the engine's clock.
using UnityEngine;

public static class RealTime
{
    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
