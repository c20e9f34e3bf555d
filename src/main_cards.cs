/*
 * Runs the matching game over the card components under its object. Start deals each picture to
 * two random cards, tags them with the picture's index, subscribes to each card's click and
 * flip-end events, and then shows the banner. A click opens a card only while fewer than two are
 * open. When the second open card finishes turning to the front, equal CardTag values mark the
 * pair matched, with particles and a fade, and unequal ones are flipped back. GameWin fires when
 * every card is matched.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public delegate void GameWinHandle();

public class main_cards : MonoBehaviour
{
    string _CARDS_FOLDER = "cards_front";
    public event GameWinHandle GameWin;

    card[] _cards;
    /// <summary>
    /// The cards turned to the front and not yet matched or turned back; at most two.
    /// </summary>
    List<card> _open_cards = new List<card>();
    HashSet<card> _matched_cards = new HashSet<card>();

    void Start()
    {
        _cards = transform.GetComponentsInChildren<card>();
        Sprite[] fronts = Resources.LoadAll<Sprite>(_CARDS_FOLDER);
        // Different fronts are taken at random, each for two cards at random places.
        List<int> front_indexes = Enumerable.Range(0, fronts.Length).OrderBy(i => Random.Range(0, int.MaxValue)).ToList();
        List<card> places = _cards.OrderBy(c => Random.Range(0, int.MaxValue)).ToList();
        for (int i = 0; i < places.Count; i++)
        {
            // Places 0 and 1 share the first shuffled picture, 2 and 3 the second, and so on, so
            // 12 cards use 6 pictures; the folder needs at least half as many pictures as there
            // are cards.
            int front_index = front_indexes[i / 2];
            places[i].ChangeSprite(fronts[front_index]);
            places[i].CardTag = front_index;
            places[i].CardClicked += CardClicked;
            places[i].FinishFlip += FinishFlip;
        }
        abmob_manager.Instance.ShowBunner();
    }

    void CardClicked(card card)
    {
        if (_open_cards.Count >= 2 || _open_cards.Contains(card) || _matched_cards.Contains(card))
        {
            return;
        }
        _open_cards.Add(card);
        card.flipCard(FlipSide.Front);
    }

    void FinishFlip(card card, FlipSide side)
    {
        // Only the second open card's arrival at the front settles the pair.
        if (side != FlipSide.Front || _open_cards.Count < 2 || _open_cards[1] != card)
        {
            return;
        }
        card first = _open_cards[0];
        _open_cards.Clear();
        if (first.CardTag == card.CardTag)
        {
            foreach (card matched in new[] { first, card })
            {
                _matched_cards.Add(matched);
                matched.PlayParti();
                matched.FadeOut();
            }
            if (_matched_cards.Count == _cards.Length && GameWin != null)
            {
                GameWin();
            }
        }
        else
        {
            first.flipCard(FlipSide.Back);
            card.flipCard(FlipSide.Back);
        }
    }

    public void DoBack()
    {
        Application.Quit();
    }
}
