/*
 * Plays one background track at a time through the required AudioSource, loading clips by name
 * from Resources under BGM/ and caching them. Play and Stop only set fadingOut and nextClip.
 * Update then lowers the volume to zero, stops the source and starts any queued clip at volume 0.
 * The same Update afterwards raises the volume toward TargetVolume. The Immediately variants skip
 * the fade by acting on the AudioSource directly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// BGMを鳴らす。曲はResources/BGM/曲名 から読み込む。
    /// 音量はTargetVolumeに向かって少しずつ変わり、曲の切り替えと停止はフェードアウトしてから行う。
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class BgmManager : SingletonMonoBehaviour<BgmManager>
    {
        private const string RESOURCE_FOLDER = "BGM/";

        [SerializeField]
        [Tooltip("フェードイン・フェードアウトにかける秒数")]
        private float FadeSeconds = 1f;

        private AudioSource source;
        private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        // フェードアウト中ならtrue。終わったら止めるか、次の曲を鳴らす
        private bool fadingOut = false;
        /// <summary>
        /// Clip and loop flag queued by Play while another track fades out. Update starts them once
        /// the volume reaches zero, and Stop clears nextClip so the fade ends in silence.
        /// </summary>
        private AudioClip nextClip = null;
        private bool nextLoop = false;

        /// <summary>
        /// BGMの音量。実際の音量はこの値に向かって変わる
        /// </summary>
        public float TargetVolume { get; set; }

        void Awake()
        {
            source = GetComponent<AudioSource>();
            TargetVolume = 1f;
        }

        /// <summary>
        /// 曲を鳴らす。別の曲が鳴っていればフェードアウトしてから切り替え、フェードインする
        /// </summary>
        public void Play(string name, bool loop)
        {
            AudioClip clip = LoadClip(name);
            if (clip == null)
            {
                return;
            }

            // 同じ曲が鳴っていればそのまま
            if (source.isPlaying && source.clip == clip && !fadingOut)
            {
                // Only the loop flag changes; the track keeps its position and volume. While the
                // same clip is fading out this branch is skipped, so the clip is queued and
                // restarts from the beginning after the fade.
                source.loop = loop;
                return;
            }

            // Any other playing track, including one already fading out, is replaced as the queued
            // clip; the last Play call before the volume reaches zero wins.
            if (source.isPlaying)
            {
                fadingOut = true;
                nextClip = clip;
                nextLoop = loop;
                return;
            }

            StartClip(clip, loop, 0);
        }

        /// <summary>
        /// フェードせずにすぐ曲を切り替えて鳴らす
        /// </summary>
        public void PlayImmediately(string name, bool loop)
        {
            AudioClip clip = LoadClip(name);
            if (clip == null)
            {
                return;
            }

            source.Stop();
            // Starts at TargetVolume instead of 0, so there is no fade-in; StartClip also cancels
            // a fade-out in progress.
            StartClip(clip, loop, TargetVolume);
        }

        /// <summary>
        /// フェードアウトしてから止める
        /// </summary>
        public void Stop()
        {
            nextClip = null;
            if (source.isPlaying)
            {
                fadingOut = true;
            }
        }

        /// <summary>
        /// すぐに止める
        /// </summary>
        public void StopImmediately()
        {
            fadingOut = false;
            nextClip = null;
            source.Stop();
        }

        /// <summary>
        /// 音量をすぐにTargetVolumeにする
        /// </summary>
        public void SetVolumeImmediately()
        {
            // A call made during a fade-out has no effect; the volume later moves toward
            // TargetVolume gradually through Update.
            if (!fadingOut)
            {
                source.volume = TargetVolume;
            }
        }

        void Update()
        {
            // Fraction of full volume moved per frame. With FadeSeconds 1 and a 0.02 s frame,
            // speed is 0.02, so a fade from 1 to 0 takes about 50 frames, one second. With
            // FadeSeconds 0 or less, speed is 1 and a volume between 0 and 1 reaches its target in
            // one frame.
            float speed = FadeSeconds > 0 ? Time.deltaTime / FadeSeconds : 1f;

            if (fadingOut)
            {
                source.volume = Mathf.MoveTowards(source.volume, 0, speed);
                if (source.volume <= 0)
                {
                    fadingOut = false;
                    source.Stop();

                    if (nextClip != null)
                    {
                        StartClip(nextClip, nextLoop, 0);
                        nextClip = null;
                    }
                }
                return;
            }

            // Runs every frame when not fading out, even while stopped, so it covers both the
            // fade-in after StartClip and gradual changes to TargetVolume.
            source.volume = Mathf.MoveTowards(source.volume, TargetVolume, speed);
        }

        private void StartClip(AudioClip clip, bool loop, float volume)
        {
            MyLogger.Log("BGM Play " + clip.name);
            fadingOut = false;
            source.clip = clip;
            source.loop = loop;
            source.volume = volume;
            source.Play();
        }

        private AudioClip LoadClip(string name)
        {
            AudioClip clip;
            if (!clips.TryGetValue(name, out clip))
            {
                clip = Resources.Load<AudioClip>(RESOURCE_FOLDER + name);
                if (clip == null)
                {
                    Debug.LogWarning("BGM not found : " + RESOURCE_FOLDER + name);
                    return null;
                }
                clips.Add(name, clip);
            }
            return clip;
        }
    }
}
