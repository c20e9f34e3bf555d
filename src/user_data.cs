using UnityEngine;
using System;

/// <summary>
/// What is kept about the player across runs, in PlayerPrefs.
/// </summary>
public class user_data
{
    public static user_data Instance = new user_data();

    const string _REMOVED_ADS = "removed_ads";
    const string _CP_LAST_SHOWN = "cp_last_shown";

    public bool isRemovedAds()
    {
        return PlayerPrefs.GetInt(_REMOVED_ADS) == 1;
    }

    public void SetRemovedAds()
    {
        PlayerPrefs.SetInt(_REMOVED_ADS, 1);
    }

    /// <summary>
    /// Ticks of local time at the last promo popup, 0 when it was never shown.
    /// </summary>
    public long GetCpLastShown()
    {
        return long.Parse(PlayerPrefs.GetString(_CP_LAST_SHOWN, "0"));
    }

    public void CpShown()
    {
        PlayerPrefs.SetString(_CP_LAST_SHOWN, DateTime.Now.Ticks.ToString());
    }
}
