// The host's part of the engine stand-in (what Unity itself does around the scripts): running a
// frame, building a screen's objects as its prefab holds them, sending an input event as NGUI's
// camera does, and a text dump of the screen. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
  public static class Host
  {
    /// <summary>Destroys every object and stops every coroutine; time starts again at zero.</summary>
    public static void Reset()
    {
      foreach (var go in GameObject.all.ToArray())
        Object.Destroy(go);
      Coroutine.Clear();
      Resources.Clear();
      Time.deltaTime = Time.time = Time.realtimeSinceStartup = 0;
    }

    /// <summary>One frame: Start/Update on enabled behaviours of active objects, then coroutines.</summary>
    public static void Frame(float dt)
    {
      Time.deltaTime = dt;
      Time.time += dt;
      Time.realtimeSinceStartup += dt;
      foreach (var go in GameObject.all.ToArray())
        foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
          if (mb && mb.awoken && mb.enabled && go.activeInHierarchy)
            mb.DoUpdate();
      Coroutine.StepAll();
    }

    /// <summary>
    /// The prefab of a screen: a root named like the class with T on it, and one child for each
    /// &lt;Name&gt;_&lt;Type&gt; field (_T: Transform) with that component. The root is left inactive,
    /// so fields can be set before Awake; activating it runs Awake.
    /// </summary>
    public static T Build<T>() where T : MonoBehaviour
    {
      var root = new GameObject(typeof(T).Name);
      root.SetActive(false);
      var objects = new Dictionary<string, GameObject> { [root.name] = root };
      foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
      {
        int i = f.Name.LastIndexOf('_');
        string typeName = f.Name.Substring(i + 1);
        if (i <= 0 || !typeof(Component).IsAssignableFrom(f.FieldType) || (typeName != "T" && typeName != f.FieldType.Name))
          continue;
        string objName = f.Name.Substring(0, i);
        if (!objects.TryGetValue(objName, out GameObject go))
        {
          go = objects[objName] = new GameObject(objName);
          go.transform.SetParent(root.transform);
        }
        if (go.GetComponent(f.FieldType) == null)
          go.AddComponent(f.FieldType);
      }
      return root.GetComponent<T>() ?? root.AddComponent<T>();
    }

    /// <summary>An input event (OnClick, OnHover(bool), OnPress(bool)...) sent to an object.</summary>
    public static void Send(GameObject target, string message, object parameter = null)
    {
      target.SendMessage(message, parameter, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The active widgets, one a line: label texts, sprite names and fills, alphas.</summary>
    public static string Dump()
    {
      var sb = new StringBuilder();
      foreach (var go in GameObject.all.Where(g => g.activeInHierarchy))
        foreach (var w in go.components.OfType<UIWidget>())
        {
          sb.Append(go.name);
          if (w is UILabel label)
            sb.Append(" \"" + label.text + "\"");
          if (w is UISprite sprite && sprite.spriteName != null)
            sb.Append(" [" + sprite.spriteName + "]");
          if (w is UISprite bar && bar.fillAmount < 1)
            sb.Append(" fill " + bar.fillAmount.ToString("0.##"));
          if (w.alpha < 1)
            sb.Append(" alpha " + w.alpha.ToString("0.##"));
          sb.AppendLine();
        }
      return sb.ToString();
    }
  }
}
