// A plain stand-in for the Unity engine, with the host's side (Scene). It draws and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public struct Vector3 {
    public static Vector3 zero;
    public float x, y, z;

    public Vector3(float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
        return a + (b + a * -1) * Math.Clamp(t, 0f, 1f);
    }

    public override string ToString() {
        return $"({x:F2}, {y:F2}, {z:F2})";
    }
}

public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1) {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color Lerp(Color a, Color b, float t) {
        return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
    }

    public override string ToString() {
        return $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
    }
}

public struct Quaternion {
    public static Quaternion identity;
}

public static class Mathf {
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
}

public static class Random {
    public static int Range(int min, int max) { return System.Random.Shared.Next(min, max); }
}

public static class Time {
    public static float deltaTime, time;
}

public class WaitForSeconds {
    public float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public enum KeyCode {
    None,
    Space,
}

public static class Input {
    internal static KeyCode up;

    public static bool GetKeyUp(KeyCode key) { return up == key; }
}

public enum RuntimePlatform {
    LinuxPlayer,
    Android,
}

public static class Application {
    public static RuntimePlatform platform;
    public static (string name, Action build)[] levels;
    public static bool quit;

    public static void LoadLevel(int index) {
        Scene.objects.FindAll(go => !go.kept).ForEach(Object.Destroy);
        levels[index].build();
    }

    public static void LoadLevel(string name) {
        int index = Array.FindIndex(levels, level => level.name == name);
        if (index < 0) {
            Console.WriteLine("Level " + name + " is not in the build.");
        } else {
            LoadLevel(index);
        }
    }

    public static void Quit() { quit = true; }
}

public enum CollisionFlags {
    None,
    Below = 4,
}

public class Object {
    public string name;
    internal bool destroyed, kept;

    public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

    /// <summary>The copy is active and in the scene, as an instance of a prefab is.</summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        GameObject source = (GameObject)original;
        GameObject copy = new GameObject(source.name + "(Clone)");
        copy.components = source.components.ConvertAll(component => (Component)component.MemberwiseClone());
        copy.components.ForEach(component => component.gameObject = copy);
        // The rotation argument is ignored and only this object's components are copied, not its
        // child objects, unlike Unity, which applies the rotation and clones the whole hierarchy.
        copy.transform.localPosition = position;
        return copy;
    }

    public static void Destroy(Object obj) {
        // The object leaves the scene at once, unlike Unity, which destroys it only after the
        // current frame's updates and also destroys its children.
        obj.destroyed = true;
        Scene.objects.Remove(obj as GameObject);
    }

    public static void DontDestroyOnLoad(Object target) { target.kept = true; }
}

public class GameObject : Object {
    public string tag = "Untagged";
    public bool activeSelf = true;
    internal List<Component> components = new List<Component>();

    public Transform transform { get { return GetComponent<Transform>(); } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public AudioSource audio { get { return GetComponent<AudioSource>(); } }

    public GameObject(string name) {
        this.name = name;
        AddComponent<Transform>();
        Scene.objects.Add(this);
    }

    public void SetActive(bool value) { activeSelf = value; }

    public T AddComponent<T>() where T : Component, new() {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component {
        return (T)components.Find(component => component is T);
    }
}

public class Component : Object {
    public GameObject gameObject;

    public Transform transform { get { return gameObject.transform; } }
    public string tag { get { return gameObject.tag; } }

    public T GetComponent<T>() where T : Component {
        return gameObject.GetComponent<T>();
    }
}

public class Transform : Component {
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent;

    public Vector3 position {
        // World position here is only the sum of parent positions, unlike Unity, where the
        // parents' rotation and scale also apply.
        get { return parent == null ? localPosition : parent.position + localPosition; }
        set { localPosition = parent == null ? value : value + parent.position * -1; }
    }
}

public class Material {
    public Color color = new Color(1, 1, 1);
}

public class Renderer : Component {
    public bool enabled = true;
    public Material material = new Material();
}

public class TextMesh : Component {
    public string text;
}

public class AudioClip : Object {
}

public class AudioSource : Component {
    public void PlayOneShot(AudioClip clip) { Console.WriteLine("Sound: " + clip.name); }
}

public class Camera : Component {
    public bool orthographic;
}

public class Collider : Component {
    public bool isTrigger;
}

public class CharacterController : Collider {
    List<Collider> inside = new List<Collider>();

    /// <summary>Colliders are boxes, the size of their localScale. A fall into a solid one stops on its top.</summary>
    public CollisionFlags Move(Vector3 motion) {
        CollisionFlags flags = CollisionFlags.None;
        Vector3 size = transform.localScale;
        Vector3 end = transform.position + motion;
        foreach (GameObject go in Scene.objects.FindAll(go => go.activeSelf && go.GetComponent<Collider>() && go != gameObject)) {
            Collider other = go.GetComponent<Collider>();
            Vector3 gap = go.transform.position + end * -1;
            Vector3 reach = (go.transform.localScale + size) * 0.5f;
            float top = go.transform.position.y + go.transform.localScale.y / 2;
            if (Math.Abs(gap.x) >= reach.x || Math.Abs(gap.y) >= reach.y || Math.Abs(gap.z) >= reach.z) {
                inside.Remove(other);
            } else if (!other.isTrigger && motion.y < 0 && transform.position.y - size.y / 2 > top - 0.01f) {
                end.y = top + size.y / 2;
                flags = CollisionFlags.Below;
            } else if (other.isTrigger && !inside.Contains(other)) {
                inside.Add(other);
                go.components.FindAll(c => c is MonoBehaviour).ForEach(c => ((MonoBehaviour)c).Send("OnTriggerEnter", this));
            }
        }
        transform.position = end;
        return flags;
    }
}

public class MonoBehaviour : Component {
    bool started;
    List<(IEnumerator, float)> routines = new List<(IEnumerator, float)>();

    public void StartCoroutine(IEnumerator routine) {
        if (routine.MoveNext()) {
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            routines.Add((routine, Time.time + (wait == null ? 0 : wait.seconds)));
        }
    }

    public void StopAllCoroutines() { routines.Clear(); }

    internal void Send(string message, params object[] args) {
        MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, args);
    }

    internal void Frame() {
        (IEnumerator, float)[] waiting = routines.ToArray();
        // Awake and Start both run just before the first Update, unlike Unity, which calls Awake
        // as soon as the component is added to an active object.
        if (!started) {
            started = true;
            Send("Awake");
            Send("Start");
        }
        Send("Update");
        foreach ((IEnumerator routine, float wake) in waiting) {
            if (!gameObject.destroyed && Time.time >= wake && routines.Remove((routine, wake))) {
                StartCoroutine(routine);
            }
        }
    }
}

public static class Scene {
    public static List<GameObject> objects = new List<GameObject>();

    public static void Tick(float seconds, KeyCode released = KeyCode.None) {
        Time.deltaTime = seconds;
        Time.time += seconds;
        Input.up = released;
        foreach (GameObject go in objects.ToArray()) {
            foreach (Component component in go.components.ToArray()) {
                if (component is MonoBehaviour script && go.activeSelf && !go.destroyed) {
                    script.Frame();
                }
            }
        }
    }
}
