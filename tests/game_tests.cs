/*
 * Drives the memory game scene with simulated mouse clicks and fixed-length frame steps, checking
 * card flips, matching, winning and quitting. Each test starts from new_game, which resets the
 * engine to a fresh run, builds a game_scene with 6 and runs one 0.03 s frame. click sends
 * OnMouseDown to each card in the order given, and gone treats a card as removed once its "front"
 * sprite renderer is disabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class game_tests
{
    static game_scene new_game()
    {
        engine.new_run();
        game_scene scene = new game_scene(6);
        // One frame before returning gives the new scene a frame to set itself up before any click
        // reaches it.
        engine.frames(0.03f);
        return scene;
    }

    static void click(params card[] cards)
    {
        foreach (card card in cards)
        {
            card.gameObject.SendMessage("OnMouseDown");
        }
    }

    static bool gone(card card)
    {
        return !card.transform.Find("front").GetComponent<SpriteRenderer>().enabled;
    }

    [Fact]
    public void a_wrong_pair_flips_back_and_a_third_click_meanwhile_is_ignored()
    {
        game_scene scene = new_game();
        card first = scene.cards[0];
        // These cards only have to differ from first; others[0] and others[1] may share a tag with
        // each other.
        card[] others = scene.cards.Where(c => c.CardTag != first.CardTag).ToArray();

        // The third click lands while the first two cards are still turning; the final checks
        // expect others[1] back at 0 degrees, so that click must not flip it.
        click(first, others[0], others[1]);
        // After 15 frames of 0.03 s, the second card has turned past 90 degrees, so the wrong pair
        // was really shown before flipping back.
        engine.frames(0.45f);
        Assert.True(others[0].transform.eulerAngles.y > 90);
        engine.frames(2);

        Assert.Equal(0, first.transform.eulerAngles.y);
        Assert.Equal(0, others[0].transform.eulerAngles.y);
        Assert.Equal(0, others[1].transform.eulerAngles.y);
        Assert.False(gone(first));
    }

    [Fact]
    public void a_right_pair_plays_its_particles_and_fades_out()
    {
        game_scene scene = new_game();
        card[] pair = scene.cards.Where(c => c.CardTag == scene.cards[0].CardTag).ToArray();

        click(pair);
        engine.frames(1.5f);

        Assert.All(pair, c => Assert.True(gone(c) && c.GetComponent<ParticleSystem>().isPlaying));
        // With one pair gone, four cards still showing means the scene began with six.
        Assert.Equal(4, scene.cards.Count(c => !gone(c)));
    }

    [Fact]
    public void the_last_pair_wins_and_turns_the_win_screen_on()
    {
        game_scene scene = new_game();
        int wins = 0;
        scene.main_cards.GameWin += () => wins++;

        // wins is checked before each pair is clicked, so GameWin must fire only on the last one.
        foreach (IGrouping<int, card> pair in scene.cards.GroupBy(c => c.CardTag))
        {
            Assert.Equal(0, wins);
            click(pair.ToArray());
            engine.frames(1.5f);
        }

        Assert.Equal(1, wins);
        Assert.True(scene.win_game.GetComponent<Canvas>().enabled);
        Assert.Contains("[ads] banner hidden", engine.output.ToString());
    }

    [Fact]
    public void the_back_button_quits_the_game()
    {
        game_scene scene = new_game();
        bool quit = false;
        System.Action on_quit = () => quit = true;
        // The handler is removed again below so it does not keep counting quits in later tests.
        Application.quitting += on_quit;

        scene.back.gameObject.SendMessage("OnMouseDown");

        Application.quitting -= on_quit;
        Assert.True(quit);
    }
}
