// Stand-in for the Unity engine (not available here): what the scripts set on sprites and sounds.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = clip != null;
        }
    }
}
