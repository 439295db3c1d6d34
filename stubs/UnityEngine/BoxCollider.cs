// Stand-in for Unity's UnityEngine.BoxCollider: holds its enabled flag (there is no physics
// world for it to take part in).
namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
