// Stand-in for Unity's UnityEngine.AudioSource and AudioClip: holders of the clip and settings the
// game gives; there is no sound device, so nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public void Play()
        {
        }

        public void Pause()
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }
}
