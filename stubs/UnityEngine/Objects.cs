// Stand-in for Unity's object model (Unity itself is not rebuilt): objects, components, transforms,
// messages found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Object
  {
    internal bool destroyed;
    public virtual string name { get; set; }

    static bool Dead(Object o) => (object)o == null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : (object)a == b;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);
    public override bool Equals(object o) => base.Equals(o);
    public override int GetHashCode() => base.GetHashCode();
    /// <summary>
    /// Gives the bare name, where Unity appends the type in brackets.
    /// </summary>
    public override string ToString() => name;

    /// <summary>
    /// Only a GameObject can be cloned here: a component fails the cast, while Unity clones that
    /// component's object and returns the copy's component.
    /// </summary>
    public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
    /// <summary>
    /// A component fails the cast here, where Unity removes just that component. Destroy and
    /// DestroyImmediate make the same call here, while Unity delays Destroy until after the current
    /// Update loop.
    /// </summary>
    public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);
    public static void DestroyImmediate(Object obj) => Engine.Destroy((GameObject)obj);
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

    public static T[] FindObjectsOfType<T>() where T : Object =>
      Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
  }

  public class GameObject : Object
  {
    public string tag = "Untagged";
    public int layer;
    public HideFlags hideFlags;
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    internal bool keep;
    internal List<Component> components = new List<Component>();

    public GameObject(string name, params Type[] components)
    {
      this.name = name;
      Engine.objects.Add(this);
      transform = AddComponent<Transform>();
      foreach (Type type in components)
        AddComponent(type);
    }

    internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
      activeSelf = value;
      foreach (Component c in GetComponentsInChildren<Component>())
        Engine.Wake(c);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
      var c = (Component)Activator.CreateInstance(type);
      c.gameObject = this;
      components.Add(c);
      // Unity fits a new box collider around the renderer that is already there.
      if (c is BoxCollider box && GetComponent<Renderer>() is Renderer r)
        box.size = r.size;
      Engine.Created(c);
      return c;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();
    public T GetComponentInParent<T>() where T : Component =>
      GetComponent<T>() ?? (transform.parent == null ? null : transform.parent.gameObject.GetComponentInParent<T>());

    public T[] GetComponentsInChildren<T>() where T : Component
    {
      if (!activeInHierarchy)
        return new T[0];
      return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public bool CompareTag(string tag) => this.tag == tag;

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
      bool received = false;
      foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
        received |= Engine.Call(b, methodName, value);
      if (!received && options == SendMessageOptions.RequireReceiver)
        Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    internal bool active => !destroyed && gameObject.activeInHierarchy;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
    public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);

    public Collider collider => GetComponent<Collider>();
    public Camera camera => GetComponent<Camera>();
    public Renderer renderer => GetComponent<Renderer>();
    public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
    public AudioSource audio => GetComponent<AudioSource>();
  }

  public class MonoBehaviour : Component
  {
    internal bool woken, started;

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName);

    /// <summary>
    /// Returns nothing here, where Unity returns a Coroutine that can be passed to StopCoroutine.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
      if (routine.MoveNext())
        Engine.routines.Add((this, routine));
    }
  }

  public class Transform : Component
  {
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal List<Transform> children = new List<Transform>();
    Transform _parent;

    public Transform parent
    {
      get => _parent;
      set
      {
        Vector3 p = position;
        Quaternion r = rotation;
        _parent?.children.Remove(this);
        _parent = value;
        _parent?.children.Add(this);
        position = p;
        rotation = r;
      }
    }

    internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

    public Vector3 position
    {
      get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
      set
      {
        if (parent == null) { localPosition = value; return; }
        Vector3 p = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
        localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
      }
    }

    public Quaternion rotation
    {
      get => parent == null ? localRotation : parent.rotation * localRotation;
      set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 eulerAngles
    {
      get => rotation.eulerAngles;
      set => rotation = Quaternion.Euler(value.x, value.y, value.z);
    }

    public void Translate(Vector3 translation) => position += rotation * translation;
    public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
  }

  public enum HideFlags { None, HideInHierarchy }
  public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class RequireComponent : Attribute { public RequireComponent(Type type, Type type2 = null) { } }
  public class ExecuteInEditMode : Attribute { }
  public class HideInInspector : Attribute { }
  public class Range : Attribute { public Range(float min, float max) { } }
}
