// Stand-in for the Unity engine (not available here): base of the engine's objects.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Copies name, tag and position only; Unity clones components and children.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add((obj as GameObject, Engine.Now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }
}
