// Stand-in for the Unity engine (not available here): a script, run by the Engine's frame loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (gameObject.activeSelf && !gameObject.destroyed)
            {
                Engine.Call(this, "OnEnable");
            }
        }

        /// <summary>
        /// Starts even on an inactive object, where Unity refuses and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (c.owner == this)
                {
                    c.done = true;
                }
            }
            Engine.coroutines.RemoveAll(c => c.done);
        }
    }
}
