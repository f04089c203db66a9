// Stand-in for the Unity engine: only the members the scripts, the example and the tests call.
// What a player would see or hear prints one line.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    readonly List<Component> components = new();

    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component
{
    public GameObject gameObject { get; internal set; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    /// <summary>
    /// Runs the coroutine to its end at once, sleeping for each WaitForSeconds, unlike Unity, which
    /// resumes it over later frames.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
            if (routine.Current is WaitForSeconds wait)
            {
                Thread.Sleep(TimeSpan.FromSeconds(wait.seconds));
            }
        }
    }
}

public class WaitForSeconds
{
    public readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Camera : Component
{
    public static Camera main { get; set; }
}

public class AudioClip { }

public class AudioSource : Component
{
    public void Stop() => Console.WriteLine("Music stopped");

    public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound played");
}

// Keeps its keys in memory; a key that is not set reads as the default.
public static class PlayerPrefs
{
    static readonly Dictionary<string, string> values = new();

    public static void SetString(string key, string value) => values[key] = value;

    public static void SetInt(string key, int value) => values[key] = value.ToString();

    public static string GetString(string key) => values.GetValueOrDefault(key, "");

    /// <summary>
    /// A key stored with SetString reads back through GetInt here, unlike Unity, where each key
    /// keeps its type.
    /// </summary>
    public static int GetInt(string key) => int.TryParse(GetString(key), out var value) ? value : 0;

    public static float GetFloat(string key) => float.TryParse(GetString(key), out var value) ? value : 0;

    public static void Save() { }

    public static void DeleteAll() => values.Clear();
}

public static class Time
{
    public static float timeScale = 1;
}

public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

public static class Application
{
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

    public static void OpenURL(string url) => Console.WriteLine("URL opened: " + url);
}
