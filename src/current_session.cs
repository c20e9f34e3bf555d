using System;

/// <summary>
/// What is kept for this run only.
/// </summary>
public class current_session
{
    public static current_session Instance = new current_session();

    long _last_inter_show = 0;

    /// <summary>
    /// Ticks of local time at the last interstitial, 0 when none was shown in this run.
    /// </summary>
    public long GetLastInterShow()
    {
        return _last_inter_show;
    }

    public void SetInterShown()
    {
        _last_inter_show = DateTime.Now.Ticks;
    }
}
