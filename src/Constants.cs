/*
 * Holds store product IDs and reads or writes the sound and music settings in PlayerPrefs. A
 * stored 0 means on. That is also the result when the key was never set.
 */
using UnityEngine;

public static class Constants
{

    public const string SKU_RemoveAdd = "remove_ads";

    public const string SKU_UL="unlock_levels";

    public static bool isSoundOn()
    {
        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {

            return true;
        }
        else {
            return false;
        }

    }
    public static bool isMusicOn()
    {
        if (PlayerPrefs.GetInt("music", 0) == 0)
        {

            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Pass 0 to turn music on and any other value to turn it off, matching isMusicOn.
    /// </summary>
    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music", val);
    }
    public static void setSound(int val)
    {

        PlayerPrefs.SetInt("sound", val);

    }
}
