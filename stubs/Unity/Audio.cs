// Stand-in for the Unity engine: AudioSource (play state, clip, volume, loop kept; no sound) and blank AudioClips.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>Stand-in helper: a blank clip with that name.</summary>
        public static AudioClip Create(string name) => new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;

        /// <summary>Stand-in extra: the clip last given to PlayOneShot (for the player's state).</summary>
        public AudioClip LastOneShot { get; private set; }

        /// <summary>True from Play until Stop or Pause (blank clips have no length to end them).</summary>
        public bool isPlaying => playing;

        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        /// <summary>Stand-in extra: the clips given to PlayOneShot, oldest first (for the player's state).</summary>
        public readonly List<AudioClip> OneShots = new List<AudioClip>();

        public void PlayOneShot(AudioClip oneShot) => OneShots.Add(LastOneShot = oneShot);
        public void PlayOneShot(AudioClip oneShot, float volumeScale) => PlayOneShot(oneShot);
    }
}
