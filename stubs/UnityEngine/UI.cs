// Stand-in for the Unity engine: the UI graphics that the scripts colour; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
    }

    public class Text : Behaviour
    {
        public Color color;
        public string text;
    }
}
