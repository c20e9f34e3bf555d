// Stand-in for the game engine's UI (namespace UnityEngine.UI), which can't be had here: an image
// keeps its sprite and colour; the host prints them.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }
}
