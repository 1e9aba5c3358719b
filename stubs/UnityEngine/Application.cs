// Stand-in for the Unity engine (not available here): the running game, its data folder, network and
// level loads.
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Always false, unlike Unity in the editor.
        /// </summary>
        public static bool isEditor => false;

        public static string persistentDataPath => Directory.CreateDirectory(Engine.DataPath).FullName.TrimEnd('/');

        /// <summary>
        /// Follows only whether a file server is set.
        /// </summary>
        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Engine.FileServer) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void LoadLevel(int index)
        {
            Engine.pendingLoad = index;
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = new AsyncOperation { scene = index };
            Engine.loads.Add(op);
            return op;
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool allowSceneActivation = true;
        internal int scene;
    }
}
