/*
 * Checks the start-up path that firebase_init runs in a fresh run: reskin colours, ad setup,
 * purchase state and feature card appearance. engine.new_run nulls every RunTimeReskinData field,
 * so a test can set one first and see whether start-up overwrites it. Ads are observed through
 * ShowInter results and the console text captured by the engine.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class startup_tests
{
    [Fact]
    public void startup_fills_only_the_null_reskin_colours_and_sets_up_the_ads()
    {
        engine.new_run();
        Color kept = new Color(1, 0, 0, 1);
        // Set before start-up so this field is the only reskin colour that is not null.
        RunTimeReskinData.MemmoryGameColor = kept;

        new GameObject("startup").AddComponent<firebase_init>();

        Assert.Equal(kept, RunTimeReskinData.MemmoryGameColor);
        Assert.Equal(engine.parsed(generated_reskinData.CardBackgroundColor), RunTimeReskinData.CardBackgroundColor);
        // ShowInter returning true shows the ads were set up during start-up.
        Assert.True(abmob_manager.Instance.ShowInter());
    }

    [Fact]
    public void the_store_answers_unpaid_until_a_test_owns_remove_ads()
    {
        engine.new_run();
        new GameObject("startup").AddComponent<firebase_init>();
        Assert.False(user_data.Instance.isRemovedAds());

        // The owned flag is cleared in finally, so it does not carry into other tests even if
        // InitializePurchasing throws.
        UnityPurchasing.SetOwnedForTest(Purchaser.REMOVE_ADS, true);
        try
        {
            Purchaser.Instance.InitializePurchasing();
        }
        finally
        {
            UnityPurchasing.SetOwnedForTest(Purchaser.REMOVE_ADS, false);
        }

        Assert.True(user_data.Instance.isRemovedAds());
        // Once remove-ads is owned, interstitials, the banner and the campaign popup all decline
        // to show.
        Assert.False(abmob_manager.Instance.ShowInter());
        abmob_manager.Instance.ShowBunner();
        Assert.DoesNotContain("banner shown", engine.output.ToString());
        Assert.False(new GameObject("cp").AddComponent<cp>().Show(() => { }));
    }

    [Fact]
    public void an_interstitial_shows_once_then_waits_50_seconds()
    {
        engine.new_run();
        // Init is called directly, without firebase_init, so only the ad manager is set up.
        abmob_manager.Instance.Init();

        Assert.True(abmob_manager.Instance.ShowInter());
        Assert.False(abmob_manager.Instance.ShowInter());
        // Splitting on the phrase gives two pieces only if it appears exactly once.
        Assert.Equal(2, engine.output.ToString().Split("interstitial shown").Length);
    }

    [Fact]
    public void a_feature_card_takes_the_next_front_and_the_reskin_colours()
    {
        engine.new_run();
        Sprite[] fronts = Resources.LoadAll<Sprite>("cards_front");
        // One more card than there are fronts; MBFeatureCard.index is reset to 0 in each run, so
        // card 0 gets fronts[0] and the last card wraps back to fronts[0].
        MBFeatureCard[] feature_cards = Enumerable.Range(0, fronts.Length + 1).Select(i => feature_card()).ToArray();
        Image title = new GameObject("title").AddComponent<MBFeatureText>().GetComponent<Image>();

        // One frame lets the cards and the title take their sprites and colours.
        engine.frames(0.03f);

        Assert.Equal(fronts[0].name, feature_cards[0].Pic.sprite.name);
        Assert.Equal(fronts[1].name, feature_cards[1].Pic.sprite.name);
        Assert.Equal(fronts[0].name, feature_cards[fronts.Length].Pic.sprite.name);
        Assert.Equal(engine.parsed(generated_reskinData.Level6BackCardColor), feature_cards[1].Edge.color);
        Assert.Equal(engine.parsed(generated_reskinData.CardBackgroundColor), feature_cards[1].BG.color);
        Assert.Equal(engine.parsed(generated_reskinData.MemmoryGameColor), title.color);
    }

    /// <summary>
    /// Gives the card fresh Image objects for Edge, BG and Pic, which the card fills during its
    /// frame.
    /// </summary>
    static MBFeatureCard feature_card()
    {
        MBFeatureCard feature_card = new GameObject("feature_card").AddComponent<MBFeatureCard>();
        feature_card.Edge = new GameObject("edge").AddComponent<Image>();
        feature_card.BG = new GameObject("bg").AddComponent<Image>();
        feature_card.Pic = new GameObject("pic").AddComponent<Image>();
        return feature_card;
    }
}
