// Stand-in for Unity's UnityEngine.LayerMask: layer names to layer numbers.
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers, then from 8 the user layers the project sets up (MLayer's names).
        private static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "CameraFollowAdjust", "MoveSelectBox", "PocketPick" };

        // -1 for a name no layer has.
        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(layerNames, layerName);
        }
    }
}
