// Stand-in for the Unity engine (not available here): the UI parts the scripts set.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount;
    }
}

namespace UnityEngine.SceneManagement
{
    // Only has to exist, for the scripts' using directive.
    internal static class SceneManager
    {
    }
}
