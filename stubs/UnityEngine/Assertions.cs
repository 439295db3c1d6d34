// Stand-in for Unity's UnityEngine.Assertions namespace; the files import it but call nothing in it.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
