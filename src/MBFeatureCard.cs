using UnityEngine;
using UnityEngine.UI;

public class MBFeatureCard : MonoBehaviour
{

    public Image Edge;
    public Image BG;
    public Image Pic;

    /// <summary>
    /// This static counter is shared by every instance, so each new card takes the next sprite in
    /// load order, starting again from the first once it reaches the sprite count.
    /// </summary>
    public static int index = 0;
    string _CARDS_FOLDER = "cards_front";

    public void Start()
    {
        var _cards = Resources.LoadAll<Sprite>(this._CARDS_FOLDER);
        Sprite _card_sprite = _cards[index % _cards.Length];

        Pic.sprite = _card_sprite;

        Color tmp_color;
        // If parsing fails, the out colour is left at its default, so the edge gets that default
        // colour.
        ColorUtility.TryParseHtmlString(generated_reskinData.Level6BackCardColor, out tmp_color);
        Edge.color = tmp_color;

        ColorUtility.TryParseHtmlString(generated_reskinData.CardBackgroundColor, out tmp_color);
        BG.color = tmp_color;

        index++;
    }
}
