// Stand-in for Unity's devices and services (Unity itself is not rebuilt): touches come from the
// host, and the speaker, the browser and the console print what they are asked to do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public static class Input
  {
    public static Touch[] touches => Engine.touches;
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
    // This device has no keyboard and no mouse.
    public static bool GetKeyDown(KeyCode key) => false;
    public static bool GetMouseButtonUp(int button) => false;
    public static Vector3 mousePosition => Vector3.zero;
  }

  public struct Touch
  {
    public int fingerId;
    public Vector2 position;
    public TouchPhase phase;
  }

  public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
  public enum KeyCode { LeftArrow, RightArrow }

  public static class Time
  {
    /// <summary>
    /// Fixed at one thirtieth of a second in this stub, unlike Unity, where it is the measured time
    /// the last frame took.
    /// </summary>
    public static float deltaTime => 1f / 30;
  }

  public static class Application
  {
    public static string loadedLevelName;
    public static bool isPlaying => true;

    public static void LoadLevel(string name)
    {
      if (Engine.scenes.ContainsKey(name))
        Engine.pending = name;
      else
        Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
    }

    public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
  }

  public static class Debug
  {
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
  }

  // Kept in memory for the run.
  public static class PlayerPrefs
  {
    internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
    static T Get<T>(string key) => prefs.TryGetValue(key, out object v) && v is T t ? t : default;
    public static int GetInt(string key) => Get<int>(key);
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static string GetString(string key) => Get<string>(key) ?? "";
    public static void SetString(string key, string value) => prefs[key] = value;
  }

  public class AudioClip : Object { }

  public class AudioSource : Component
  {
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
  }
}
