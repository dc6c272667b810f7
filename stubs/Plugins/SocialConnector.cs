// Stand-in for the social share plug-in behind SocialConnectorAdapter: instead of opening the
// phone's share sheet it prints what would be shared and keeps the last share.
using UnityEngine;

public static class SocialConnector
{
    public static string LastText { get; private set; }
    public static string LastUrl { get; private set; }
    public static string LastImagePath { get; private set; }

    /// <summary>
    /// How many times the share sheet was opened.
    /// </summary>
    public static int ShareCount { get; private set; }

    /// <summary>
    /// Opens the share sheet with a text, a URL and an image file (any may be empty).
    /// </summary>
    public static void Share(string text, string url, string imagePath)
    {
        LastText = text;
        LastUrl = url;
        LastImagePath = imagePath;
        ShareCount++;

        Debug.Log(string.Format("[Share] text=\"{0}\" url={1} image={2}", text, url, imagePath));
    }
}
