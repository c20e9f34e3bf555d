// The host example: it plays the engine's part. It builds the objects that the game scene would
// hold, runs the frames in real time, turns typed lines into clicks and prints what a player sees.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class game_scene
{
    public card[] cards;
    public main_cards main_cards;
    public win_game win_game;
    public cp cp;
    public backGameBtn back;

    /// <summary>
    /// Real time since construction; _last_frame holds the clock reading at the end of the previous
    /// frame and starts at 0, so the first frame's deltaTime covers all the time spent building the
    /// scene.
    /// </summary>
    Stopwatch _clock = Stopwatch.StartNew();
    double _last_frame = 0;

    public game_scene(int card_count)
    {
        // AddComponent calls Awake at once, while Start waits for the first RunFrame, so these
        // startup objects are awake before the rest of the scene exists.
        new GameObject("startup").AddComponent<firebase_init>();
        new GameObject("connection").AddComponent<connection_manager_init>();
        new GameObject("cp_init").AddComponent<cp_init>();

        GameObject popup = new GameObject("cp");
        popup.AddComponent<Canvas>();
        child(popup, "img").AddComponent<Image>();
        cp = popup.AddComponent<cp>();

        GameObject game = new GameObject("cards_game");
        GameObject cards_root = child(game, "main_cards");
        cards = new card[card_count];
        for (int i = 0; i < card_count; i++)
        {
            // Each card sits under the main_cards object, whose Start collects the cards from its
            // children; describe reads the child named front, so that name must stay.
            GameObject card_object = child(cards_root, "card_" + i);
            card_object.AddComponent<ParticleSystem>();
            child(card_object, "front").AddComponent<SpriteRenderer>();
            cards[i] = card_object.AddComponent<card>();
        }
        main_cards = cards_root.AddComponent<main_cards>();
        GameObject win = child(game, "win_game");
        win.AddComponent<Canvas>();
        win_game = win.AddComponent<win_game>();
        win_game.cp = cp;
        game.AddComponent<cards_game>();

        back = new GameObject("back").AddComponent<backGameBtn>();
        back.main_cards = cards_root;

        GameObject feature = new GameObject("feature_card");
        MBFeatureCard feature_card = feature.AddComponent<MBFeatureCard>();
        feature_card.Edge = child(feature, "edge").AddComponent<Image>();
        feature_card.BG = child(feature, "bg").AddComponent<Image>();
        feature_card.Pic = child(feature, "pic").AddComponent<Image>();
        new GameObject("feature_text").AddComponent<MBFeatureText>();
    }

    static GameObject child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Runs frames in real time for the given seconds, one frame at least.
    /// </summary>
    public void run(double seconds)
    {
        double until = _clock.Elapsed.TotalSeconds + seconds;
        do
        {
            // Each frame takes at least 15 ms, and deltaTime is the measured gap, so run(0.5)
            // gives no more than about 34 frames and run(0) still gives one.
            Thread.Sleep(15);
            double now = _clock.Elapsed.TotalSeconds;
            MonoBehaviour.RunFrame((float)(now - _last_frame));
            _last_frame = now;
        } while (_last_frame < until);
    }

    public string describe()
    {
        string cards_seen = string.Join("  ", cards.Select((c, i) =>
        {
            SpriteRenderer front = c.transform.Find("front").GetComponent<SpriteRenderer>();
            // A disabled front reads gone; otherwise a y angle of 90 or more (eulerAngles stays in
            // 0..360) shows the picture's name, so 180 shows the name and 45 shows back.
            string seen = !front.enabled ? "gone" : c.transform.eulerAngles.y >= 90 ? front.sprite.name : "back";
            return i + ":" + seen;
        }));
        Texture2D promo = cp.transform.Find("img").GetComponent<Image>().sprite?.texture;
        string popup = cp.GetComponent<Canvas>().enabled ? "on, image " + promo.width + "x" + promo.height : "off";
        return "cards " + cards_seen + "\nwin screen: " + (win_game.GetComponent<Canvas>().enabled ? "on" : "off") + ", popup: " + popup;
    }

    public static void Main(string[] args)
    {
        // Six cards unless an argument is given; an argument that is not a number makes int.Parse
        // throw before the check below.
        int card_count = args.Length > 0 ? int.Parse(args[0]) : 6;
        if (card_count != 6 && card_count != 12 && card_count != 20)
        {
            Console.WriteLine("the card count is 6, 12 or 20");
            return;
        }
        bool quit = false;
        // Application.Quit raises quitting, which ends the input loop below rather than the
        // process.
        Application.quitting += () => quit = true;
        BlockingCollection<string> lines = new BlockingCollection<string>();
        // Reading the console on its own background thread keeps frames running while nothing is
        // typed; CompleteAdding at end of input lets the loop end once the queued lines are used
        // up.
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        string usage = "commands: click N (0 to " + (card_count - 1) + "), back, link, close, wait S";
        game_scene scene = new game_scene(card_count);
        // Half a second of frames comes first, so every Start and the first coroutine steps run
        // before the first print.
        scene.run(0.5);
        Console.WriteLine(scene.describe());
        Console.WriteLine(usage);
        while (!quit && !lines.IsCompleted)
        {
            string line;
            if (!lines.TryTake(out line))
            {
                // With no line queued, one frame still runs so that timers and downloads move on.
                scene.run(0);
                continue;
            }
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int number;
            // Commands other than wait run 0.6 seconds of frames before printing; wait S replaces
            // this, so wait 2 runs two seconds.
            double seconds = 0.6;
            if (words.Length == 2 && words[0] == "click" && int.TryParse(words[1], out number) && number >= 0 && number < card_count)
            {
                // SendMessage calls OnMouseDown on every behaviour of the card's object, as a
                // mouse click would.
                scene.cards[number].gameObject.SendMessage("OnMouseDown");
            }
            else if (line == "back")
            {
                scene.back.gameObject.SendMessage("OnMouseDown");
            }
            else if (line == "link")
            {
                scene.cp.GoToLink();
            }
            else if (line == "close")
            {
                scene.cp.OutsideClicked();
            }
            else if (words.Length != 2 || words[0] != "wait" || !double.TryParse(words[1], out seconds))
            {
                Console.WriteLine(usage);
                continue;
            }
            // The command itself may have raised quitting, and then no more frames run.
            if (!quit)
            {
                scene.run(seconds);
                Console.WriteLine(scene.describe());
            }
        }
        Console.WriteLine(quit ? "the game has quit" : "end of input");
    }
}
