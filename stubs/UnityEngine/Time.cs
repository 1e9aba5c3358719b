// Stand-in for the Unity engine (not available here): the frame's fixed step of simulated time.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.Step;
    }
}
