/*
 * Plays sound effects by name through one AudioSource, loading clips from Resources under SE/ on
 * first use and caching each clip found. PlayOneShot lets effects overlap. Volume is copied onto
 * the source so it scales every effect.
 */
using System.Collections.Generic;
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// 効果音を鳴らす。音はResources/SE/音名 から読み込み、重ねて鳴らせる。
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class SeManager : SingletonMonoBehaviour<SeManager>
    {
        private const string RESOURCE_FOLDER = "SE/";

        private AudioSource source;
        private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        private float volume = 1f;

        /// <summary>
        /// 効果音の音量。0なら鳴らない
        /// </summary>
        public float Volume
        {
            get
            {
                return volume;
            }
            set
            {
                volume = value;
                // Setting Volume before Awake only stores it; Awake then copies it to the source.
                if (source != null)
                {
                    source.volume = value;
                }
            }
        }

        void Awake()
        {
            source = GetComponent<AudioSource>();
            source.volume = volume;
        }

        public void Play(string name)
        {
            AudioClip clip;
            if (!clips.TryGetValue(name, out clip))
            {
                clip = Resources.Load<AudioClip>(RESOURCE_FOLDER + name);
                if (clip == null)
                {
                    // Missing sounds are logged and not cached, so each later call tries loading
                    // again.
                    Debug.LogWarning("SE not found : " + RESOURCE_FOLDER + name);
                    return;
                }
                clips.Add(name, clip);
            }

            source.PlayOneShot(clip);
        }
    }
}
