// Stand-in for Unity's UnityEngine.Application. There are no scenes: LoadLevelAsync loads
// nothing and its operation is done at once. Quit() only records the request (isQuitting) for
// the host, and the frame loop then sends OnApplicationQuit.
namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        // Set by Quit(); the host reads it to stop its loop.
        public static bool isQuitting { get; private set; }

        public static void Quit()
        {
            isQuitting = true;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return new AsyncOperation();
        }

        internal static void Reset()
        {
            targetFrameRate = -1;
            isQuitting = false;
        }
    }
}
