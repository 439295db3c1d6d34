// Stand-in for Unity's UnityEngine.Ping. No packet is sent: the stand-in never gets a reply, so
// isDone stays false and time is -1.
namespace UnityEngine
{
    public sealed class Ping
    {
        public Ping(string address)
        {
        }

        public bool isDone
        {
            get { return false; }
        }

        public int time
        {
            get { return -1; }
        }
    }
}
