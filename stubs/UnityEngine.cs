/*
 * Stand-in for the Unity engine: only the members that the mod calls. A GameObject keeps its
 * components in a list and has no hierarchy, so its children are its own components. An
 * AssetBundle is a plain text file that lists the names of its assets, one a line.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool TryGetComponent<T>(out T component) where T : Component
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>
        /// Returns only this object's own components, unlike Unity, which also searches the
        /// children in the hierarchy.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class Material : Object
    {
        public Color color;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }
    }

    public class AssetBundle : Object
    {
        private string[] assets;

        /// <summary>
        /// A missing file throws here, unlike Unity, where a failed load logs an error and gives
        /// null.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            return new AssetBundle { assets = File.ReadAllLines(path) };
        }

        public T LoadAsset<T>(string name) where T : Object, new()
        {
            return assets.Contains(name) ? new T { name = name } : null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            assets = new string[0];
        }
    }
}
