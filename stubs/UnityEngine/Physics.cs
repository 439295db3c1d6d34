// Stand-in for Unity's UnityEngine.Physics. There is no physics world: the cast of a ray against a
// layer mask tests the enabled BoxColliders of the active objects on those layers; the other casts
// hit nothing.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        // A BoxCollider is Unity's default box: the unit cube about its object's origin, in its
        // transform. A ray that starts inside a box does not hit it, as in Unity.
        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            foreach (GameObject go in Engine.s_GameObjects)
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                    continue;
                // In the box's space the ray is o + t * d, t still the distance along the world ray.
                Vector3 o = go.transform.InverseTransformPoint(ray.origin);
                Vector3 d = go.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
                float near = 0f, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float t0 = (-0.5f - os[i]) / ds[i], t1 = (0.5f - os[i]) / ds[i];
                    near = System.Math.Max(near, System.Math.Min(t0, t1));
                    far = System.Math.Min(far, System.Math.Max(t0, t1));
                    inside &= Mathf.Abs(os[i]) < 0.5f;
                }
                if (near <= far && !inside)
                    return true;
            }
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
