// Stand-in of Unity's UI module, not the module: each component holds what it would show.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class RawImage : Component
    {
        public Texture2D texture;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}
