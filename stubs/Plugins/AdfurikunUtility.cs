// Stand-in for the Adfurikun ads plug-in (banner and reward video ads): keeps and logs which
// banners are shown, and plays a reward video by logging it and reporting it watched through the
// caller's callback at once.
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
    /// Plays a reward video; onFinished gets true when the video was watched to the end.
    /// </summary>
    public void playMovieReward(Action<bool> onFinished)
    {
        Debug.Log("[Adfurikun] reward video playing");
        RewardVideoPlayCount++;
        Debug.Log("[Adfurikun] reward video watched");
        if (onFinished != null)
        {
            onFinished(true);
        }
    }
}
