// Stands in for the Unity engine's renderer, sound and GUI components: only whether they are on,
// and their text.
namespace UnityEngine
{
    public class Renderer : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
    }

    public class GUIText : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
    }
}
