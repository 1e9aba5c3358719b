// Stand-in for the Unity engine (not available here): a running coroutine and what it waits for.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal int tick;
        internal float until;
        internal bool done;

        internal bool Ready(bool endOfFrame)
        {
            if (done || tick >= Engine.tick)
            {
                return false;
            }
            if (waitFor is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            return !endOfFrame && Engine.Now >= until;
        }

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e.ToString());
                return;
            }
            waitFor = routine.Current;
            tick = Engine.tick;
            // Any yield but WaitForSeconds or WaitForEndOfFrame resumes next frame; Unity waits
            // for a yielded Coroutine or AsyncOperation to finish.
            until = waitFor is WaitForSeconds w ? Engine.Now + w.seconds : 0f;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
