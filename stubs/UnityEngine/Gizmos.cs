// Stand-in for Unity's UnityEngine.Gizmos: editor drawing; there is no editor view, so it only
// keeps the colour set.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
