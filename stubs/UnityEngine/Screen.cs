// Stand-in for Unity's UnityEngine.Screen: the size in pixels of the (absent) display, taken
// as a 1280x720 landscape screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }
}
