// Stand-in for Unity's UnityEngine.Camera: its projection settings, and the conversions between
// world and screen points worked out from them (perspective or orthographic) over the screen
// part given by rect. Camera.main is the first enabled camera tagged "MainCamera".
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float m_Aspect;
        bool m_AspectSet;

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        internal float fieldOfView { get; set; } = 60f;
        internal float nearClipPlane { get; set; } = 0.3f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.s_GameObjects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        // Unity 4 name of Camera.main.
        public static Camera mainCamera
        {
            get { return main; }
        }

        float pixelWidth
        {
            get { return Screen.width * rect.width; }
        }

        float pixelHeight
        {
            get { return Screen.height * rect.height; }
        }

        // Width over height of the view, unless the game set it.
        public float aspect
        {
            get { return m_AspectSet ? m_Aspect : pixelWidth / pixelHeight; }
            set { m_Aspect = value; m_AspectSet = true; }
        }

        // Half the view's height at one unit in front of the camera (or the ortho half height).
        float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
        }

        // Screen point: x, y in pixels, z the distance in front of the camera in world units.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 p = Quaternion.Inverse(t.rotation) * (position - t.position);
            float h = HalfHeight(p.z);
            float nx = p.x / (h * aspect), ny = p.y / h;
            return new Vector3(Screen.width * rect.x + (nx + 1f) * 0.5f * pixelWidth,
                               Screen.height * rect.y + (ny + 1f) * 0.5f * pixelHeight, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = (position.x - Screen.width * rect.x) / pixelWidth * 2f - 1f;
            float ny = (position.y - Screen.height * rect.y) / pixelHeight * 2f - 1f;
            float h = HalfHeight(position.z);
            Vector3 p = new Vector3(nx * h * aspect, ny * h, position.z);
            Transform t = transform;
            return t.position + t.rotation * p;
        }

        // A ray from the near plane through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.forward : (origin - transform.position).normalized;
            return new Ray(origin, dir);
        }
    }
}
