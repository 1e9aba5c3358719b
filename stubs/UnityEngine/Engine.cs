// Stand-in for the Unity engine (not available here): the host's side of it. Settings, the scenes
// the host registers by index, and the frame loop that runs scripts, coroutines, bodies and loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame adds exactly this much game time; Unity's frame time follows the real clock.
        /// </summary>
        public const float Step = 0.02f;
        public static string DataPath = Environment.GetEnvironmentVariable("GALLERY_DATA_PATH") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ShootingGallery", "data");
        public static string FileServer = Environment.GetEnvironmentVariable("GALLERY_FILE_SERVER");
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static float Now;
        public static int frame;

        internal static int tick;
        internal static bool building;
        internal static int? pendingLoad;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            loads.Clear();
            Scenes.Clear();
            pendingLoad = null;
            Now = 0f;
            frame = tick = 0;
            PlayerPrefs.values = null;
            Input.touches = new Touch[0];
        }

        public static void Load(int scene)
        {
            foreach (GameObject o in objects.Where(o => !o.kept).ToList())
            {
                o.DestroyNow();
            }
            loads.Clear();
            List<GameObject> before = objects.ToList();
            building = true;
            try
            {
                Scenes[scene]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject o in objects.Except(before).Where(o => o.activeSelf).ToList())
            {
                o.Wake();
            }
        }

        public static void Frame()
        {
            frame++;
            tick = 2 * frame;
            Now += Step;
            List<MonoBehaviour> scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
            foreach (MonoBehaviour b in scripts.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in scripts.Where(b => b.gameObject.activeSelf))
            {
                Call(b, "Update");
            }
            // Bodies move after Update, once a frame, with no collisions; Unity steps physics on
            // its fixed clock before Update.
            foreach (Rigidbody2D body in objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                body.velocity += new Vector2(0f, -9.81f * body.gravityScale * Step);
                body.transform.position += (Vector3)(body.velocity * Step);
            }
            RunCoroutines(false);
            tick++;
            RunCoroutines(true);
            foreach ((GameObject obj, float at) d in destroys.Where(d => d.at <= Now).ToList())
            {
                destroys.Remove(d);
                d.obj?.DestroyNow();
            }
            foreach (AsyncOperation op in loads.ToList())
            {
                // Progress climbs 0.02 a frame whatever the scene; Unity's follows the real load.
                op.progress = Math.Min(op.progress + 0.02f, op.allowSceneActivation ? 1f : 0.9f);
                if (op.progress >= 1f)
                {
                    pendingLoad = op.scene;
                }
            }
            if (pendingLoad is int scene)
            {
                pendingLoad = null;
                Load(scene);
            }
        }

        public static void Run(float seconds)
        {
            float end = Now + seconds;
            while (Now < end - Step / 2)
            {
                Frame();
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.Ready(endOfFrame))
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static bool Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }
    }
}
