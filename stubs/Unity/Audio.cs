// Stand-in for the Unity engine: AudioSource (play state, clip, volume, loop kept; no sound) and blank AudioClips.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>Stand-in helper: a blank clip with that name (length 0: a non-looping play never ends by itself).</summary>
        public static AudioClip Create(string name) => new AudioClip { name = name };
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;
        double startedAt;

        /// <summary>Stand-in extra: the clip last given to PlayOneShot (for the player's state).</summary>
        public AudioClip LastOneShot { get; private set; }

        /// <summary>True from Play until Stop or Pause; a non-looping clip with a length stops when it has played through.</summary>
        public bool isPlaying =>
            playing && (loop || clip == null || clip.length <= 0f || Time.timeD - startedAt < clip.length);

        public void Play() { playing = true; startedAt = Time.timeD; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void PlayOneShot(AudioClip oneShot) => LastOneShot = oneShot;
        public void PlayOneShot(AudioClip oneShot, float volumeScale) => LastOneShot = oneShot;
    }
}
