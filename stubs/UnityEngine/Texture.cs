// Stand-in for Unity's UnityEngine.Texture: an image asset (none are loaded here).
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
