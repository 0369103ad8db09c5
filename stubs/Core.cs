// Stand-in for UnityEngine's object model (Object, GameObject, components, transforms, behaviours) and its small
// services (Time, Debug, Input, Application, ScreenCapture, audio, cameras, renderers): the engine cannot be had here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, doomed;

        internal virtual bool Alive => !destroyed && !doomed;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        internal Object CloneRaw() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Host.Instantiate(original, position, rotation);
        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).persistent = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Host.World().SelectMany(go => go.components).OfType<T>().FirstOrDefault(c => c.Alive);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool inWorld, persistent;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject") : this(name, new Transform()) { }

        internal GameObject(string name, Transform t)
        {
            this.name = name;
            transform = t;
            t.gameObject = this;
            components.Add(t);
            Host.Register(this);
        }

        internal override bool Alive => base.Alive && (transform.parent == null || transform.parent.gameObject.Alive);
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Host.AwakeTree(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain Transform, keeping its place in the hierarchy.
                t.CopyPlace(transform);
                components[0] = t;
                transform = t;
            }
            else components.Add(c);
            c.gameObject = this;
            Host.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => ActiveTree().SelectMany(go => go.components).Where(c => !c.destroyed).OfType<T>().ToArray();

        // This object and its children, active ones only.
        internal IEnumerable<GameObject> ActiveTree() =>
            !activeInHierarchy ? Enumerable.Empty<GameObject>()
            : new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.ActiveTree()));

        public static GameObject FindGameObjectWithTag(string tag) => Host.World().FirstOrDefault(go => go.tag == tag);
        public static GameObject Find(string name) => Host.World().FirstOrDefault(go => go.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool Alive => base.Alive && gameObject.Alive;

        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.InvokeRepeating(this, methodName, time, repeatRate);

        internal override void Cloned() => awoken = started = false;
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class ScriptableObject : Object { }

    public class Transform : Component
    {
        Vector3 pos;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;
        public Vector3 up => rotation * Vector3.up;

        // Children follow: moving a transform moves its children by the same amount.
        public Vector3 position
        {
            get => pos;
            set
            {
                Vector3 delta = value - pos;
                pos = value;
                foreach (Transform c in children) c.position = c.pos + delta;
            }
        }

        public void SetParent(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        internal void CopyPlace(Transform old)
        {
            pos = old.pos;
            rotation = old.rotation;
            children = old.children;
            foreach (Transform c in children) c.parentTransform = this;
            SetParent(old.parentTransform);
            old.SetParent(null);
        }

        internal override void Cloned()
        {
            parentTransform = null;
            children = new List<Transform>();
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta = new Vector2(100, 100);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }

    public struct SortingLayer { }

    public class AudioClip : Object { }

    // Plays nothing (there is no audio device); keeps the clip, volume, pitch, loop and whether it plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(message?.ToString());
        public static void LogWarning(object message) => Host.Log("Warning: " + message);
    }

    public enum KeyCode { Space, Escape, UpArrow, DownArrow, RightArrow, LeftArrow, A, B, D, H, S, W }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static float GetAxisRaw(string axisName)
        {
            float Key(KeyCode a, KeyCode b) => held.Contains(a) || held.Contains(b) ? 1 : 0;
            return axisName == "Horizontal" ? Key(KeyCode.RightArrow, KeyCode.D) - Key(KeyCode.LeftArrow, KeyCode.A)
                : axisName == "Vertical" ? Key(KeyCode.UpArrow, KeyCode.W) - Key(KeyCode.DownArrow, KeyCode.S)
                : throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }
    }

    public static class Application
    {
        public static void Quit() => Host.QuitRequested = true;
    }

    // There is no renderer: a capture is a blank (black) PNG of the screen's size, written into a folder that must exist.
    public static class ScreenCapture
    {
        public const int Width = 1280, Height = 720;

        public static void CaptureScreenshot(string filename)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                z.Write(new byte[(Width * 3 + 1) * Height]);
            byte[] header = new byte[13];
            BigEndian(header, 0, Width);
            BigEndian(header, 4, Height);
            header[8] = 8;
            header[9] = 2;
            using var file = File.Create(filename);
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(file, "IHDR", header);
            Chunk(file, "IDAT", raw.ToArray());
            Chunk(file, "IEND", new byte[0]);
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            for (int i = 0; i < 4; i++) b[at + i] = (byte)(v >> (24 - 8 * i));
        }

        static void BigEndian(byte[] b, int at, int v) => BigEndian(b, at, (uint)v);

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte x in body)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            byte[] n = new byte[4], c = new byte[4];
            BigEndian(n, 0, data.Length);
            BigEndian(c, 0, ~crc);
            s.Write(n);
            s.Write(body);
            s.Write(c);
        }
    }
}
