// A plain stand-in for Unity's UI components: only the members that src/functions.cs and the example use.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Scrollbar : Component
    {
        public float value;
    }
}
