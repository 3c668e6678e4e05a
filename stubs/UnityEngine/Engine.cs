// Stand-in for the Unity player's host side (Unity itself is not rebuilt): the scene table, level
// loads, frames, the touches of the coming frame, and the trigger checks between box colliders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public static class Engine
  {
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static Touch[] touches = new Touch[0];

    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<MonoBehaviour> live = new List<MonoBehaviour>();
    internal static List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
    internal static List<(MonoBehaviour behaviour, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
    internal static float time;
    internal static string pending;
    static List<Component> loading;
    static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

    public static void Reset()
    {
      foreach (GameObject g in objects.ToArray())
        Destroy(g);
      live.Clear();
      invokes.Clear();
      routines.Clear();
      overlapping.Clear();
      // Saved prefs are wiped here on each Reset, while Unity keeps PlayerPrefs on disk between
      // runs.
      PlayerPrefs.prefs.Clear();
      touches = new Touch[0];
      pending = null;
      time = 0;
    }

    public static void Frame()
    {
      time += Time.deltaTime;
      live.RemoveAll(b => b.destroyed);
      foreach (MonoBehaviour b in live.ToArray())
        if (b.active && !b.started)
        {
          b.started = true;
          Call(b, "Start");
        }
      foreach (MonoBehaviour b in live.ToArray())
        if (b.active && b.started)
          Call(b, "Update");
      foreach (var i in invokes.Where(i => i.due <= time + 0.0001f).ToArray())
      {
        invokes.Remove(i);
        if (!i.behaviour.destroyed)
          Call(i.behaviour, i.method);
      }
      foreach (var r in routines.ToArray())
        if (!r.behaviour.active || !r.routine.MoveNext())
          routines.Remove(r);
      // Trigger messages here come after Update, Invoke and coroutines; Unity sends them from its
      // physics step, which runs before Update.
      CheckTriggers();
      if (pending != null)
        Load();
    }

    static void Load()
    {
      string name = pending;
      pending = null;
      foreach (GameObject g in objects.ToArray())
        if (g.transform.parent == null && !g.keep)
          Destroy(g);
      Application.loadedLevelName = name;
      Console.WriteLine("Loaded level " + name);
      Quiet(scenes[name]);
    }

    // Runs a builder with every component it makes left asleep, then wakes them in creation order.
    static void Quiet(Action build)
    {
      List<Component> outer = loading;
      loading = new List<Component>();
      build();
      List<Component> made = loading;
      loading = outer;
      foreach (Component c in made)
        Created(c);
    }

    internal static void Created(Component c)
    {
      loading?.Add(c);
      Wake(c);
    }

    internal static void Wake(Component c)
    {
      if (loading == null && c is MonoBehaviour b && !b.woken && b.active)
      {
        b.woken = true;
        live.Add(b);
        Call(b, "Awake");
      }
    }

    internal static bool Call(MonoBehaviour b, string method, object value = null)
    {
      MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      if (m == null)
        return false;
      try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null); }
      catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
      return true;
    }

    internal static void Destroy(GameObject g)
    {
      foreach (Transform child in g.transform.children.ToArray())
        Destroy(child.gameObject);
      g.transform.parent?.children.Remove(g.transform);
      g.destroyed = true;
      g.components.ForEach(c => c.destroyed = true);
      objects.Remove(g);
    }

    internal static GameObject Clone(GameObject original)
    {
      var map = new Dictionary<Object, Object>();
      GameObject clone = null;
      Quiet(() =>
      {
        clone = Copy(original, null, map);
        clone.name = original.name + "(Clone)";
        clone.SetActive(true);
        foreach (var pair in map.Where(p => p.Key is Component))
          foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
      });
      return clone;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
    {
      var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
      copy.SetActive(original.activeSelf);
      copy.transform.parent = parent;
      map[original] = copy;
      foreach (Component c in original.components)
        map[c] = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
      foreach (Transform child in original.transform.children)
        Copy(child.gameObject, copy.transform, map);
      return copy;
    }

    static object Remap(object value, Dictionary<Object, Object> map)
    {
      if (value is Object o && map.TryGetValue(o, out Object mapped))
        return mapped;
      if (!(value is Object[] array))
        return value;
      array = (Object[])array.Clone();
      for (int i = 0; i < array.Length; i++)
        array[i] = (Object)Remap(array[i], map);
      return array;
    }

    static void CheckTriggers()
    {
      Collider[] colliders = Object.FindObjectsOfType<Collider>();
      var now = new HashSet<(Collider, Collider)>();
      for (int i = 0; i < colliders.Length; i++)
        for (int j = i + 1; j < colliders.Length; j++)
        {
          Collider a = colliders[i], b = colliders[j];
          // Pairs come from axis-aligned bounds, and any pair with one trigger counts; Unity tests
          // the real collider shapes and sends trigger messages only when one of the two has a
          // Rigidbody.
          if ((a.isTrigger || b.isTrigger) && Overlap(a.bounds, b.bounds))
            now.Add((a, b));
        }
      foreach (var (a, b) in now.Except(overlapping))
        Send("OnTriggerEnter", a, b);
      foreach (var (a, b) in overlapping.Except(now))
        Send("OnTriggerExit", a, b);
      overlapping = now;
    }

    static void Send(string message, Collider a, Collider b)
    {
      if (a.active && b.active)
      {
        a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
        b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
      }
    }

    static bool Overlap(Bounds a, Bounds b)
    {
      for (int i = 0; i < 3; i++)
        if (Math.Abs(a.center[i] - b.center[i]) * 2 >= a.size[i] + b.size[i])
          return false;
      return true;
    }

    // World box around a local size at a transform, as the axis-aligned bounds of the turned box.
    internal static Bounds Box(Transform t, Vector3 size)
    {
      Vector3 s = Vector3.Scale(size, t.lossyScale) / 2;
      Quaternion q = t.rotation;
      Vector3 x = q * new Vector3(s.x, 0, 0), y = q * new Vector3(0, s.y, 0), z = q * new Vector3(0, 0, s.z);
      Vector3 extents = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
      return new Bounds(t.position, extents * 2);
    }
  }
}
