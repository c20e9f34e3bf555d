/*
 * Fetches promo campaigns from a server and loads their images so that cp can show a random one.
 * init picks a platform id and, unless ads are removed, starts a watchdog coroutine that launches
 * a fetch every 30 seconds on the given MonoBehaviour. Each fetch that returns campaigns replaces
 * the list and requests one image per campaign, and entries join the list as their images arrive.
 * The watchdog stops when the server reports no campaign or when every image of the latest pass
 * has loaded.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class cp_manager
{
    public static cp_manager Instance = new cp_manager();

    const string _HOST_NAME = "https://promo-campaigns.example";
    const string _GET_CAMPAIGN = "get_campaign";
    const string _GET_IMAGE = "get_image";
    const int _TRY_GET_CAMPAIGN_EVERY_SEC = 30;

    [Serializable]
    class cp_campaign_data
    {
        public bool has_campaign;
        public cp_single_campaign_data[] campaigns;
    }
    [Serializable]
    class cp_single_campaign_data
    {
        public int normal_image_id;
        public int noraml_width;
        public int noraml_height;
        public string link;
    }

    public class cp_visual_data
    {
        public Sprite noraml_sprite { get; set; }
        public string link { get; set; }
        public bool isReady()
        {
            // An entry counts as ready only when it has both a non-empty link and a loaded sprite.
            return (!string.IsNullOrEmpty(link) && noraml_sprite != null);
        }
        
    }

    /// <summary>
    /// Null until the first campaign reply, and replaced by each later reply.
    /// </summary>
    List<cp_visual_data> _visual_data;

    public cp_visual_data GetCpData()
    {
        if (hasVisualData())
        {
            // The upper bound of this int Range is exclusive, so each loaded entry is equally
            // likely.
            int index = UnityEngine.Random.Range(0, _visual_data.Count);
            return _visual_data[index];
        }
        return null;
    }

    bool hasVisualData()
    {
        return (_visual_data != null && _visual_data.Count > 0);
    }

    /// <summary>
    /// Stays -1 on any platform the switch does not list.
    /// </summary>
    int _PLATFORM_ID = -1;

    public void init(MonoBehaviour mb)
    {
#pragma warning disable 0618
        // Each platform maps to a fixed id that is sent with every campaign request.
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor: _PLATFORM_ID = 0; break;
            case RuntimePlatform.OSXPlayer: _PLATFORM_ID = 1; break;
            case RuntimePlatform.WindowsPlayer: _PLATFORM_ID = 2; break;
            case RuntimePlatform.WindowsEditor: _PLATFORM_ID = 6; break;
            case RuntimePlatform.IPhonePlayer: _PLATFORM_ID = 7; break;
            case RuntimePlatform.Android: _PLATFORM_ID = 10; break;
            case RuntimePlatform.LinuxPlayer: _PLATFORM_ID = 13; break;
            case RuntimePlatform.LinuxEditor: _PLATFORM_ID = 14; break;
            case RuntimePlatform.WebGLPlayer: _PLATFORM_ID = 15; break;
            case RuntimePlatform.TizenPlayer: _PLATFORM_ID = 21; break;
            case RuntimePlatform.PSP2: _PLATFORM_ID = 22; break;
            case RuntimePlatform.PS4: _PLATFORM_ID = 23; break;
            case RuntimePlatform.PSM: _PLATFORM_ID = 24; break;
            case RuntimePlatform.XboxOne: _PLATFORM_ID = 25; break;
            case RuntimePlatform.SamsungTVPlayer: _PLATFORM_ID = 26; break;
            case RuntimePlatform.WiiU: _PLATFORM_ID = 27; break;
            case RuntimePlatform.tvOS: _PLATFORM_ID = 28; break;
        }
#pragma warning restore 0618
        // With ads removed, no fetch is ever started and GetCpData keeps returning null.
        if (!user_data.Instance.isRemovedAds())
        {
            mb.StartCoroutine(tryGetcampaignWatchDog(mb));
        }
    }

    /// <summary>
    /// Once cleared, this flag is never set back to true in this class, so polling ends for the
    /// rest of the run.
    /// </summary>
    bool _watchdog_enable = true;
    System.Collections.IEnumerator tryGetcampaignWatchDog(MonoBehaviour mb)
    {

        while (_watchdog_enable)
        {
            startTryGetcampaign(mb);
            // The flag is tested after the wait, so a pass that finishes loading stops the loop at
            // its next check.
            yield return new WaitForSeconds(_TRY_GET_CAMPAIGN_EVERY_SEC);
        }
    }
    void startTryGetcampaign(MonoBehaviour mb)
    {
        // Each fetch runs as its own coroutine, so a slow fetch does not delay the next tick.
        mb.StartCoroutine(tryGetcampaign(mb));
    }

    bool checkIfAllReqSuc(int req_supposed)
    {
        // The count is reset with each pass's new list; a slow pass that overlaps the next can
        // still push it past the expected number.
        if (req_supposed < _requested_suc_number)
        {
            Debug.Log("ERROR checkIfAllReqSuc: there is too mant requsts, it can be bug in watchdog!! req_supposed:" + req_supposed + "actualy has:" + _requested_suc_number);
        }
        // Example with three campaigns: the third loaded image makes the count 3, and 3 <= 3
        // returns true.
        return req_supposed <= _requested_suc_number;
    }
    /// <summary>
    /// This counter is shared by every campaign of the latest fetch pass.
    /// </summary>
    int _requested_suc_number = 0;
    System.Collections.IEnumerator tryGetcampaign(MonoBehaviour mb)
    {

        // The request sends the app, the game factory setting, the platform id and the device
        // identifier as query values.
        string url = string.Format("{0}/{1}?app_id={2}&game_factory={3}&platform_id={4}&user_id={5}", _HOST_NAME, _GET_CAMPAIGN, Application.identifier, generated_coreReskinData.CPGameFactory, _PLATFORM_ID, SystemInfo.deviceUniqueIdentifier);

        WWW www = new WWW(url);
        yield return www;
        // On a network error, the list from earlier passes is kept and the watchdog keeps polling.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("ERROR tryGetcampaign: " + www.error);
        }
        else
        {
            cp_campaign_data cp_campaign_data = new cp_campaign_data();
            bool is_json_valid = true;
            try
            {
                // When parsing throws, the reply is only logged and the watchdog keeps polling.
                cp_campaign_data = JsonUtility.FromJson<cp_campaign_data>(www.text);
            }
            catch (Exception) { is_json_valid = false; Debug.Log("ERROR tryGetcampaign: json not valid :" + www.text); }

            if (is_json_valid)
            {
                if (!cp_campaign_data.has_campaign)
                {
                    Debug.Log("no campaign is running");
                    // Stops polling but leaves any earlier list in place.
                    _watchdog_enable = false;
                }
                else
                {
                    // Each good reply replaces the list, dropping sprites loaded by earlier
                    // passes; their late images go to their own list.
                    List<cp_visual_data> visual_data = _visual_data = new List<cp_visual_data>(cp_campaign_data.campaigns.Length);
                    _requested_suc_number = 0;
                    // Until the first image of this pass arrives, the new list is empty, so
                    // GetCpData returns null in that gap.
                    for (int i = 0; i < cp_campaign_data.campaigns.Length; i++)
                    {
                        // A new object is made on each iteration, so each callback below fills its
                        // own entry.
                        cp_visual_data cp_visual_data = new cp_visual_data();
                        cp_visual_data.link = cp_campaign_data.campaigns[i].link;

                        int normal_image_id = cp_campaign_data.campaigns[i].normal_image_id;
                        int normal_image_width = cp_campaign_data.campaigns[i].noraml_width;
                        int normal_image_height = cp_campaign_data.campaigns[i].noraml_height;


                        string noraml_image_url = string.Format("{0}/{1}?image_id={2}", _HOST_NAME, _GET_IMAGE, normal_image_id);

                        // Compares the loaded texture with the width and height the campaign
                        // declared, and logs any mismatch.
                        Func<Sprite, bool> normal_validations = (Sprite s) =>
                        {
                            bool is_valid = true;
                            is_valid = is_valid && s.texture.width == normal_image_width;
                            is_valid = is_valid && s.texture.height == normal_image_height;
                            if (!is_valid)
                            {
                                Debug.Log("ERROR validations texture.width: " + s.texture.width + "normal_image_width" + normal_image_width + "texture.height" + s.texture.height + "normal_image_height" + normal_image_height);
                            }
                            return is_valid;
                        };


                        Action<string> error_cb = (string s) =>
                        {
                            Debug.Log("ERROR tryGetcampaign try get images: " + s);
                        };
                        SpriteProvider.getFromUrlWithCacheStartegy(mb, noraml_image_url, (Sprite sprite) =>
                        {
                            cp_visual_data.noraml_sprite = sprite;
                            // The image is counted before the readiness check, so an image for an
                            // entry with an empty link still counts toward completion but is not
                            // listed.
                            _requested_suc_number++;
                            // One image is expected per campaign.
                            int requested_req_supposed = 1;
                            if (checkIfAllReqSuc(cp_campaign_data.campaigns.Length * requested_req_supposed))
                            {
                                _watchdog_enable = false;
                            }

                            if (cp_visual_data.isReady())
                            {
                                visual_data.Add(cp_visual_data);
                            }
                        }, error_cb, normal_validations);

                    }
                }

            }
        }
    }

}
