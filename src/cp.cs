/*
 * Shows a promo overlay on its Canvas with a random campaign image and link from cp_manager, and
 * logs each outcome as an analytics event. Unless forced, Show refuses while an overlay is open,
 * when ads are removed, or within three hours of the last show. Hide runs the callback given to
 * Show once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class cp : MonoBehaviour
{
    Action _closed_action;
    string _link = string.Empty;

    void Start()
    {
        // If Show was called before Start, the callback is already set, so the canvas is left
        // visible in that case.
        if (_closed_action == null)
        {
            Hide();
        }
    }

    public void Hide()
    {
        _link = string.Empty;
        gameObject.GetComponent<Canvas>().enabled = false;
        if (_closed_action != null)
        {
            _closed_action();
            _closed_action = null;
        }
    }

    public bool Show(Action closed_action, bool force = false)
    {
        AnalyticsEvents.Instance.LogEvent("z_cp", "z_action", "try_show");
        if (!force)
        {
            // A stored callback means an overlay is already open.
            if (_closed_action != null)
            {
                AnalyticsEvents.Instance.LogEvent("z_cp", "z_action", "clsd_action");
                return false;
            }
            if (user_data.Instance.isRemovedAds())
            {
                AnalyticsEvents.Instance.LogEvent("z_cp", "z_action", "ads_removed");
                return false;
            }
            TimeSpan since_last_shown = TimeSpan.FromTicks(DateTime.Now.Ticks - user_data.Instance.GetCpLastShown());
            // Example: a show 2 hours ago gives 2, which is refused.
            if (since_last_shown.TotalHours < 3)
            {
                AnalyticsEvents.Instance.LogEvent("z_cp", "z_action", "time");
                return false;
            }
        }

        // Null when no campaign image has loaded yet.
        cp_manager.cp_visual_data visual_data = cp_manager.Instance.GetCpData();
        if (visual_data != null)
        {
            Image img = transform.Find("img").GetComponent<Image>();
            img.sprite = visual_data.noraml_sprite;
            _link = visual_data.link;
            gameObject.GetComponent<Canvas>().enabled = true;
            AnalyticsEvents.Instance.LogEvent("z_cp", "z_action", "shown");
            user_data.Instance.CpShown();
            _closed_action = closed_action;
            return true;
        }
        AnalyticsEvents.Instance.LogEvent("z_cp", "z_action", "no_data");
        _link = string.Empty;
        return false;
    }

    public void GoToLink()
    {
        AnalyticsEvents.Instance.LogEvent("z_cp", "z_action", "clicked");
        if (!string.IsNullOrEmpty(_link))
        {
            AnalyticsEvents.Instance.LogEvent("z_cp", "z_action", "opend");
            Application.OpenURL(_link);
        }
        // The overlay closes whether or not a link was opened.
        Hide();
    }

    public void OutsideClicked()
    {
        AnalyticsEvents.Instance.LogEvent("z_cp", "z_action", "closed");
        Hide();
    }

    void Update()
    {
    }
}
