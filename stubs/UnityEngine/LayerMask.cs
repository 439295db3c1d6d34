// Stand-in for Unity's UnityEngine.LayerMask: layer names to layer numbers.
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers; the game's own layers live in a project setting that is not here.
        private static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        // -1 for a name no layer has.
        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(layerNames, layerName);
        }
    }
}
