// Stand-in for the Adfurikun ads plug-in (banner and reward video ads): keeps and logs which
// banners are shown, and plays a reward video: it runs for RewardVideoSeconds of game time, then is
// reported watched through the caller's callback.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunUtility
{
    private static AdfurikunUtility _instance;

    public static AdfurikunUtility instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdfurikunUtility();
            }
            return _instance;
        }
    }

    private readonly HashSet<int> shownBanners = new HashSet<int>();

    /// <summary>
    /// How many reward videos were played to the end.
    /// </summary>
    public int RewardVideoPlayCount { get; private set; }

    public void showBannerAd(int index)
    {
        if (shownBanners.Add(index))
        {
            Debug.Log(string.Format("[Adfurikun] banner {0} shown", index));
        }
    }

    public void hideBannerAd(int index)
    {
        if (shownBanners.Remove(index))
        {
            Debug.Log(string.Format("[Adfurikun] banner {0} hidden", index));
        }
    }

    public bool isBannerShown(int index)
    {
        return shownBanners.Contains(index);
    }

    /// <summary>
    /// Length of the stand-in's reward video in game seconds.
    /// </summary>
    public const float RewardVideoSeconds = 30f;

    /// <summary>
    /// Plays a reward video; onFinished gets true when the video was watched to the end.
    /// </summary>
    public void playMovieReward(Action<bool> onFinished)
    {
        Debug.Log("[Adfurikun] reward video playing");
        new GameObject("AdfurikunRewardVideo").AddComponent<RewardVideo>().Finish = () =>
        {
            RewardVideoPlayCount++;
            Debug.Log("[Adfurikun] reward video watched");
            if (onFinished != null)
            {
                onFinished(true);
            }
        };
    }

    /// <summary>
    /// The video on screen: ends after its length.
    /// </summary>
    private class RewardVideo : MonoBehaviour
    {
        public Action Finish;
        private float end;

        private void Start()
        {
            end = Time.time + RewardVideoSeconds;
        }

        private void Update()
        {
            if (Time.time >= end)
            {
                Destroy(gameObject);
                Finish();
            }
        }
    }
}
