// Stand-in for Unity audio: an AudioSource plays nothing but keeps the names of the clips it was
// asked to play (Played), so that a run can see which sounds the client chose.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public readonly List<string> Played = new List<string>();
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip clip)
        {
            Played.Add(clip.name);
            isPlaying = true;
        }

        public void Play()
        {
            Played.Add(clip.name);
            isPlaying = true;
        }

        public void Stop() { isPlaying = false; }
    }
}
