// Stand-in for Unity's audio: an AudioSource keeps its clip, loop, whether it plays and the last one-shot clip. Nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip shot) { lastOneShot = shot; }
    }
}
