/*
 * Runs one-time startup on the first instance to wake, which persists across scenes. It
 * initializes analytics, the ad manager unless ads were removed, and purchasing, then fills the
 * runtime reskin colors. Each RunTimeReskinData color that is still null is set from the matching
 * generated color string, and a value already set is kept.
 */
using UnityEngine;

public class firebase_init : MonoBehaviour {
    static bool _is_started_once = false;
    void Awake()
    {
        // Later copies of this object skip all startup work, so each service is initialized once
        // per run.
        if (!_is_started_once)
        {
            DontDestroyOnLoad(transform.gameObject);
            _is_started_once = true;

            AnalyticsEvents.Instance.init();

            // With ads removed, abmob_manager.Init is skipped, so its banner and interstitial are
            // not created.
            if (!user_data.Instance.isRemovedAds())
            {
                abmob_manager.Instance.Init();
            }
 
            // Purchasing is set up whatever the ads setting.
            Purchaser.Instance.InitializePurchasing();
            updateReskinData();
        }
    }

    void updateReskinData()
    {
        Color t;
        // The parse result is ignored, so whatever the out color holds after a failed parse is
        // stored.
        if(RunTimeReskinData.MemmoryGameColor == null){
            ColorUtility.TryParseHtmlString (generated_reskinData.MemmoryGameColor, out t);
            RunTimeReskinData.MemmoryGameColor = t;
        }

        if(RunTimeReskinData.Level6BackCardColor == null){
            ColorUtility.TryParseHtmlString (generated_reskinData.Level6BackCardColor, out t);
            RunTimeReskinData.Level6BackCardColor = t;
        }

        if(RunTimeReskinData.Level12BackCardColor == null){
            ColorUtility.TryParseHtmlString (generated_reskinData.Level12BackCardColor, out t);
            RunTimeReskinData.Level12BackCardColor = t;
        }

        if(RunTimeReskinData.Level20BackCardColor == null){
            ColorUtility.TryParseHtmlString (generated_reskinData.Level20BackCardColor, out t);
            RunTimeReskinData.Level20BackCardColor = t;
        }

        if(RunTimeReskinData.ScoringColor == null){
            ColorUtility.TryParseHtmlString (generated_reskinData.ScoringColor, out t);
            RunTimeReskinData.ScoringColor = t;
        }

        if(RunTimeReskinData.WonTextColor == null){
            ColorUtility.TryParseHtmlString (generated_reskinData.WonTextColor, out t);
            RunTimeReskinData.WonTextColor = t;
        }

        if(RunTimeReskinData.EasyBtnColor == null){
            ColorUtility.TryParseHtmlString (generated_reskinData.EasyBtnColor, out t);
            RunTimeReskinData.EasyBtnColor = t;
        }

        if(RunTimeReskinData.MediumBtnColor == null){
            ColorUtility.TryParseHtmlString (generated_reskinData.MediumBtnColor, out t);
            RunTimeReskinData.MediumBtnColor = t;
        }

        if(RunTimeReskinData.HardBtnColor == null){
            ColorUtility.TryParseHtmlString (generated_reskinData.HardBtnColor, out t);
            RunTimeReskinData.HardBtnColor = t;
        }

        if(RunTimeReskinData.CardBackgroundColor == null){
            ColorUtility.TryParseHtmlString (generated_reskinData.CardBackgroundColor, out t);
            RunTimeReskinData.CardBackgroundColor = t;
        }
    }
}
