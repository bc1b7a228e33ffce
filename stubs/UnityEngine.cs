// Stand-in for the Unity engine: only what src/Assets, example/ and tests call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string name, tag;
        public bool activeSelf = true;
        public Transform transform = new Transform();

        public GameObject(string name, string tag = "Untagged")
        {
            this.name = name;
            this.tag = tag;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// Unlike Unity, which finds only active objects, Find and FindGameObjectsWithTag here also
        /// return objects switched off with SetActive(false).
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(go => go.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(go => go.tag == tag).ToArray();

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components)
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name, original.tag);
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
                copy.Attach(component.Copy());
            return copy;
        }

        /// <summary>
        /// Removes the object from the scene list at once, whereas Unity destroys it only after the
        /// current frame.
        /// </summary>
        public static void Destroy(GameObject obj) => GameObject.scene.Remove(obj);
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Always (1, 0, 0), unlike Unity, where right turns with the object's rotation.
        /// </summary>
        public Vector3 right => new Vector3(1, 0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float value => (float)random.NextDouble();
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public enum KeyCode { LeftArrow, RightArrow }

    public static class Input
    {
        public static KeyCode[] held = { };
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity = velocity + force * (1 / 60f);
    }

    public class Animator : Component
    {
        public float speed;
    }

    public class Collider2D : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedScene;

        public static void LoadScene(string sceneName)
        {
            loadedScene = sceneName;
            GameObject.scene.Clear();
        }
    }
}
