/*
 * Shared UI colours, with channel values scaled into Unity's 0–1 range.
 */
using UnityEngine;

public class MColor 
{
    public static Color YELLOW_PLAY_TIP = new Color(255.0f / 255.0f, 203 / 255.0f, 91 / 255.0f);
    public static Color BLACK = new Color(0.0f, 0.1f, 0.0f);
}
