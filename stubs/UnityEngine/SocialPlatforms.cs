// Stand-in for Unity's UnityEngine.SocialPlatforms namespace; the files import it but use nothing in it.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
    }
}
