/*
 * Decides whether an ad may be offered by comparing the current time with a timestamp saved in
 * PlayerPrefs under the given key.
 */
using UnityEngine;
using System;

public class AdvsHelper {
    public static bool isTimeToShowAds(string advsname, double maxMinutes)
    {
        DateTime now = DateTime.Now;
        string lastShown = PlayerPrefs.GetString(advsname, string.Empty);
        // If no timestamp was ever saved, the ad is allowed at once.
        if (lastShown.Length == 0)
        {
            return true;
        }
        long lastShownBinary = System.Convert.ToInt64(lastShown);
        DateTime then = DateTime.FromBinary(lastShownBinary);
        if (now.Subtract(then).TotalMinutes > maxMinutes)
        {
            // aprove
            return true;
        }

        return false;
    }
}
