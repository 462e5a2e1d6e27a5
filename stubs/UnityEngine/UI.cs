// Stand-in for the Unity engine's UI: the state that a screen would show, without drawing it.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
