// Stand-in for Unity's UnityEngine.Physics. There is no physics world (no colliders are
// loaded), so every cast hits nothing.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
