// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, ScriptableObject): not Unity, only what the game's scripts call, kept the way the
// engine behaves (active state, Awake/Start/Update, messages by method name, destroyed == null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
  /// <summary>
  /// Keeps every GameObject in one static list with its components and Transform tree, and delivers
  /// Awake, Start, Update and named messages by reflection.
  /// </summary>
  public class Object
  {
    string _name;
    internal bool destroyed;

    public virtual string name { get { return _name; } set { _name = value; } }

    public static implicit operator bool(Object exists)
    {
      return !ReferenceEquals(exists, null) && !exists.destroyed;
    }
    public static bool operator ==(Object a, Object b)
    {
      bool x = a, y = b;
      return (!x && !y) || ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
    public override int GetHashCode() { return base.GetHashCode(); }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
      return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    /// <summary>
    /// Takes effect at once and sends no OnDestroy, whereas Unity waits until the end of the frame
    /// and calls OnDestroy.
    /// </summary>
    public static void Destroy(Object obj)
    {
      if (!obj)
        return;
      if (obj is GameObject go)
      {
        go.DestroyTree();
        go.transform.SetParent(null, false);
      }
      else if (obj is Component c)
      {
        c.gameObject.components.Remove(c);
        c.destroyed = true;
      }
      else
      {
        obj.destroyed = true;
      }
    }
  }

  /// <summary>Calls engine messages (Awake, Update, OnClick...) by method name, public or not.</summary>
  internal static class Messages
  {
    static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

    internal static bool Call(object target, string method, object parameter = null, bool hasParameter = false)
    {
      var key = (target.GetType(), method, hasParameter);
      if (!cache.TryGetValue(key, out MethodInfo m))
      {
        var all = new List<MethodInfo>();
        for (Type t = target.GetType(); t != null; t = t.BaseType)
          all.AddRange(t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(x => x.Name == method));
        m = all.FirstOrDefault(x => x.GetParameters().Length == (hasParameter ? 1 : 0)) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0);
        cache[key] = m;
      }
      if (m == null)
        return false;
      try
      {
        m.Invoke(target, m.GetParameters().Length == 1 ? new[] { parameter } : null);
      }
      catch (TargetInvocationException e)
      {
        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
      }
      return true;
    }
  }

  public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

  public class GameObject : Object
  {
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();
    bool _active = true;

    public GameObject(string name)
    {
      this.name = name;
      transform = new Transform { gameObject = this };
      components.Add(transform);
      all.Add(this);
    }

    public Transform transform { get; }
    /// <summary>
    /// Matches the whole name only; Unity also takes a path with '/' through the hierarchy.
    /// </summary>
    public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
    public bool activeSelf { get { return _active; } }
    public bool activeInHierarchy
    {
      get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    /// <summary>
    /// Sends no OnEnable or OnDisable, unlike Unity; deactivating here only stops coroutines.
    /// </summary>
    public void SetActive(bool value)
    {
      if (_active == value)
        return;
      _active = value;
      if (value)
        AwakeTree();
      else
        Coroutine.StopUnder(this);
    }

    /// <summary>Runs Awake on every behaviour below that has not had it, once the object is active.</summary>
    internal void AwakeTree()
    {
      if (!activeInHierarchy)
        return;
      foreach (var c in components.ToArray())
        if (c is MonoBehaviour mb)
          mb.DoAwake();
      foreach (var child in transform.children.ToArray())
        child.gameObject.AwakeTree();
    }

    internal void DestroyTree()
    {
      foreach (var child in transform.children.ToArray())
        child.gameObject.DestroyTree();
      foreach (var c in components)
        c.destroyed = true;
      destroyed = true;
      all.Remove(this);
    }

    internal IEnumerable<GameObject> Tree(bool includeInactive)
    {
      if (includeInactive || activeInHierarchy)
      {
        yield return this;
        foreach (var child in transform.children.ToArray())
          foreach (var go in child.gameObject.Tree(includeInactive))
            yield return go;
      }
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
    public Component AddComponent(Type type)
    {
      // Only the first two required types are added; the Unity attribute also carries a third.
      foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
        foreach (var t in new[] { req.m_Type0, req.m_Type1 })
          if (t != null && GetComponent(t) == null)
            AddComponent(t);
      var c = (Component)Activator.CreateInstance(type, true);
      c.gameObject = this;
      components.Add(c);
      if (c is MonoBehaviour mb && activeInHierarchy)
        mb.DoAwake();
      return c;
    }

    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
      return Tree(includeInactive).SelectMany(go => go.components.OfType<T>()).FirstOrDefault();
    }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
      return Tree(includeInactive).SelectMany(go => go.components.OfType<T>()).ToArray();
    }
    public T GetComponentInParent<T>()
    {
      for (Transform t = transform; t != null; t = t.parent)
      {
        T found = t.gameObject.GetComponent<T>();
        if (found != null)
          return found;
      }
      return default(T);
    }

    /// <summary>
    /// The options are ignored, so a missing receiver raises no error, unlike Unity with
    /// RequireReceiver.
    /// </summary>
    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
      foreach (var c in components.OfType<MonoBehaviour>().ToArray())
        Messages.Call(c, methodName, value, value != null);
    }
    public void BroadcastMessage(string methodName, SendMessageOptions options)
    {
      foreach (var go in Tree(false).ToArray())
        foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
          Messages.Call(c, methodName);
    }
    public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
    {
      foreach (var go in Tree(false).ToArray())
        foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
          Messages.Call(c, methodName, parameter, true);
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
    public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
  }

  public class Transform : Component
  {
    Transform _parent;
    internal readonly List<Transform> children = new List<Transform>();

    internal Transform() { }

    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;
    public Vector3 localEulerAngles { get; set; }
    public Transform parent { get { return _parent; } }
    public int childCount { get { return children.Count; } }

    /// <summary>World position: the parent's position plus the local one (scale and rotation are not kept).</summary>
    public Vector3 position
    {
      get { return _parent == null ? localPosition : _parent.position + localPosition; }
      set { localPosition = _parent == null ? value : value - _parent.position; }
    }

    public void SetParent(Transform parent, bool worldPositionStays = true)
    {
      Vector3 world = position;
      _parent?.children.Remove(this);
      _parent = parent;
      parent?.children.Add(this);
      if (worldPositionStays)
        position = world;
      gameObject.AwakeTree();
    }

    /// <summary>
    /// Matches direct children by exact name only; the Unity Transform.Find also takes a path with
    /// '/'.
    /// </summary>
    public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
    /// <summary>
    /// Adds the world position only; Unity also applies rotation and scale.
    /// </summary>
    public Vector3 TransformPoint(Vector3 position) { return this.position + position; }
  }

  public class Behaviour : Component
  {
    public bool enabled { get; set; } = true;
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool awoken, started;

    internal void DoAwake()
    {
      if (awoken)
        return;
      awoken = true;
      Messages.Call(this, "Awake");
    }

    /// <summary>Start before the first Update, then Update; an IEnumerator Start runs as a coroutine.</summary>
    internal void DoUpdate()
    {
      if (!started)
      {
        started = true;
        var start = GetType().GetMethod("Start", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
        if (start != null && start.Invoke(this, null) is IEnumerator routine)
          StartCoroutine(routine);
      }
      if (this)
        Messages.Call(this, "Update");
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
      if (!gameObject.activeInHierarchy)
      {
        Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
        return null;
      }
      return Coroutine.Start(this, routine);
    }
    public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
  }

  public class ScriptableObject : Object
  {
    /// <summary>
    /// Sends OnEnable but no Awake; Unity sends Awake first.
    /// </summary>
    public static T CreateInstance<T>() where T : ScriptableObject
    {
      var so = (T)Activator.CreateInstance(typeof(T), true);
      so.Enable();
      return so;
    }
    internal void Enable() { Messages.Call(this, "OnEnable"); }
  }
}
