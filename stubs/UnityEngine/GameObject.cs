// Stand-in for the Unity engine (not available here): a scene object and its components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal bool kept, destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeSelf && !Engine.building && c is MonoBehaviour b)
            {
                b.Wake();
            }
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed)
            {
                return;
            }
            // Only this object changes; unlike Unity, its children keep running, as nothing here
            // checks a parent's state.
            activeSelf = value;
            if (Engine.building)
            {
                return;
            }
            if (value)
            {
                Wake();
                return;
            }
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(b, "OnDisable");
                b.StopAllCoroutines();
            }
        }

        internal void Wake()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                b.Wake();
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Engine.Call(b, methodName);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal void DestroyNow()
        {
            // No OnDestroy is called, unlike Unity, which calls it after OnDisable.
            SetActive(false);
            destroyed = true;
            Engine.objects.Remove(this);
            transform.parent = null;
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.DestroyNow();
            }
        }
    }
}
