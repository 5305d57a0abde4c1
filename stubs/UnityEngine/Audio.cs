// Stand-in for the Unity engine: audio. There is no sound device; the speaker is the list of the
// names of the clips played, in order, for the host's screen and for tests.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named blank placeholder.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();

        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            played.Add(clip.name);
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) played.Add(clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) played.Add(clip.name);
        }
    }
}
