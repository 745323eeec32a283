// Stand-in for the engine (UnityEngine): a component base class, and a GameObject that adds components
// and calls their Awake as the engine does.
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public class GameObject
    {
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }
}
