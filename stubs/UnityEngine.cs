// A plain stand-in for the Unity engine: the types and members that the scripts use, and the host's
// side (the scene's objects and one frame step). It draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public struct Vector3 {
    public static readonly Vector3 zero = new Vector3(0, 0, 0);
    public float x, y, z;

    public Vector3(float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator *(Vector3 a, float d) {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
        return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
    }

    public override string ToString() {
        return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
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
        return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
    }
}

public struct Quaternion {
    public static readonly Quaternion identity;
}

public static class Mathf {
    public static float Lerp(float a, float b, float t) {
        return a + (b - a) * Math.Clamp(t, 0f, 1f);
    }
}

public static class Random {
    static System.Random random = new System.Random();

    public static int Range(int min, int max) {
        return random.Next(min, max);
    }
}

public static class Time {
    public static float deltaTime, time;
}

public class WaitForSeconds {
    public float seconds;

    public WaitForSeconds(float seconds) {
        this.seconds = seconds;
    }
}

public enum KeyCode {
    None,
    Space,
}

public static class Input {
    /// <summary>Set by the host: the key released during this frame.</summary>
    public static KeyCode up;

    public static bool GetKeyUp(KeyCode key) {
        return up == key;
    }
}

public enum RuntimePlatform {
    LinuxPlayer,
    Android,
}

public static class Application {
    /// <summary>Set only by a test: this stand-in runs on Linux.</summary>
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    /// <summary>Set by the host: the build's scenes in order, each with what builds it.</summary>
    public static List<(string name, Action build)> levels = new List<(string name, Action build)>();
    /// <summary>Set by Quit: the host's loop ends.</summary>
    public static bool quit;

    /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene.</summary>
    public static void LoadLevel(int index) {
        foreach (GameObject go in Scene.objects.ToArray()) {
            if (!go.kept) {
                Object.Destroy(go);
            }
        }
        levels[index].build();
    }

    public static void LoadLevel(string name) {
        int index = levels.FindIndex(level => level.name == name);
        if (index < 0) {
            Console.WriteLine("Level '" + name + "' is not in the build: nothing is loaded.");
        } else {
            LoadLevel(index);
        }
    }

    public static void Quit() {
        quit = true;
    }
}

[Flags]
public enum CollisionFlags {
    None = 0,
    Below = 4,
}

public class Object {
    public string name;
    internal bool destroyed, kept;

    public static implicit operator bool(Object o) {
        return o != null && !o.destroyed;
    }

    /// <summary>The copy is active and in the scene, as an instance of a prefab is.</summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        GameObject source = (GameObject)original;
        GameObject copy = new GameObject(source.name + "(Clone)");
        copy.tag = source.tag;
        copy.components.Clear();
        foreach (Component component in source.components) {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        copy.transform.localPosition = position;
        return copy;
    }

    /// <summary>Takes a GameObject out of the scene: its scripts and coroutines stop.</summary>
    public static void Destroy(Object obj) {
        obj.destroyed = true;
        Scene.objects.Remove(obj as GameObject);
    }

    public static void DontDestroyOnLoad(Object target) {
        target.kept = true;
    }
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

    public void SetActive(bool value) {
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new() {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component {
        foreach (Component component in components) {
            if (component is T) {
                return (T)component;
            }
        }
        return null;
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

/// <summary>The world position is the parent's position plus localPosition.</summary>
public class Transform : Component {
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent;

    public Vector3 position {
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
    /// <summary>There is no sound device: prints the clip's name.</summary>
    public void PlayOneShot(AudioClip clip) {
        Console.WriteLine("Sound: " + clip.name);
    }
}

public class Camera : Component {
    public bool orthographic;
}

public class Collider : Component {
    public bool isTrigger;
}

public class CharacterController : Collider {
    public CollisionFlags Move(Vector3 motion) {
        transform.position = transform.position + motion;
        return CollisionFlags.None;
    }
}

public class MonoBehaviour : Component {
    bool started;
    List<(IEnumerator, float)> routines = new List<(IEnumerator, float)>();

    /// <summary>Runs the routine at once up to its first yield.</summary>
    public void StartCoroutine(IEnumerator routine) {
        if (routine.MoveNext()) {
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            routines.Add((routine, Time.time + (wait == null ? 0 : wait.seconds)));
        }
    }

    public void StopAllCoroutines() {
        routines.Clear();
    }

    /// <summary>Calls the script's method of that name, private or public, if it has one.</summary>
    internal void Send(string message, params object[] args) {
        MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null) {
            method.Invoke(this, args);
        }
    }

    /// <summary>A routine that yielded during this frame is resumed in a later one.</summary>
    internal void Frame() {
        (IEnumerator, float)[] waiting = routines.ToArray();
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

/// <summary>The host's side: the scene's objects and one frame step.</summary>
public static class Scene {
    public static List<GameObject> objects = new List<GameObject>();

    /// <summary>A key the host released is up during the next frame only.</summary>
    public static void Tick(float seconds, KeyCode released = KeyCode.None) {
        Time.deltaTime = seconds;
        Time.time += seconds;
        Input.up = released;
        foreach (GameObject go in objects.ToArray()) {
            foreach (Component component in go.components.ToArray()) {
                MonoBehaviour script = component as MonoBehaviour;
                if (script != null && go.activeSelf && !go.destroyed) {
                    script.Frame();
                }
            }
        }
    }
}
