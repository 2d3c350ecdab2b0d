// Stand-in for Unity's runtime services (Time, coroutines, Application, Debug, Resources,
// JsonUtility) and its asset and component types that the game's scripts name: not Unity.
// Art assets (sprites, textures, fonts, sounds) are blank placeholders named after their path.
// The platform's services (audio device, leaderboard, screen capture, share sheet) are stand-ins
// too: they only record what they are asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
  public static class Time
  {
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
    public static float realtimeSinceStartup { get; internal set; }
  }

  public class YieldInstruction { }

  public sealed class WaitForSeconds : YieldInstruction
  {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  /// <summary>
  /// Runs like Unity's: to the first yield at once; null waits a frame, WaitForSeconds scaled time,
  /// a yielded Coroutine its end (resuming as it ends), a yielded IEnumerator runs nested.
  /// </summary>
  public sealed class Coroutine : YieldInstruction
  {
    static readonly List<Coroutine> running = new List<Coroutine>();
    readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    MonoBehaviour owner;
    Coroutine waitFor;
    float resumeAt;
    internal bool done;

    internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
    {
      var c = new Coroutine { owner = owner };
      c.stack.Push(routine);
      running.Add(c);
      c.Step();
      return c;
    }

    internal void Stop() { done = true; }

    internal static void StopUnder(GameObject root)
    {
      foreach (var c in running)
        for (Transform t = c.owner.transform; t != null; t = t.parent)
          if (t.gameObject == root)
            c.done = true;
    }

    internal static void StepAll()
    {
      foreach (var c in running.ToArray())
      {
        if (!c.done && (!c.owner || !c.owner.gameObject.activeInHierarchy))
          c.done = true;
        if (!c.done)
          c.Step();
      }
      running.RemoveAll(c => c.done);
    }

    internal static void Clear() { running.Clear(); }

    void Step()
    {
      while (!done)
      {
        if ((waitFor != null && !waitFor.done) || Time.time < resumeAt)
          return;
        waitFor = null;
        IEnumerator top = stack.Peek();
        if (!top.MoveNext())
        {
          stack.Pop();
          done = stack.Count == 0;
          if (done)
            foreach (var waiting in running.Where(c => c.waitFor == this).ToArray())
              waiting.Step();
          continue;
        }
        switch (top.Current)
        {
          case WaitForSeconds w:
            resumeAt = Time.time + w.seconds;
            return;
          case Coroutine other:
            waitFor = other;
            return;
          case IEnumerator nested:
            stack.Push(nested);
            continue;
          default:
            return;
        }
      }
    }
  }

  public enum SystemLanguage { Afrikaans, Arabic, Chinese, Dutch, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

  public static class Application
  {
    /// <summary>Host setting: the folder given in UNITY_PERSISTENT_DATA_PATH; nothing is written elsewhere.</summary>
    public static string persistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
    /// <summary>Host setting: UNITY_SYSTEM_LANGUAGE, English when unset.</summary>
    public static SystemLanguage systemLanguage =
      Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;
  }

  public static class Debug
  {
    public static void Log(object message) { Console.WriteLine(message); }
  }

  public class TextAsset : Object
  {
    public string text { get; internal set; }
  }
  public class Texture : Object { public FilterMode filterMode; }
  public class Texture2D : Texture { }
  public class RenderTexture : Texture { }
  public class Sprite : Object { }
  public class AudioClip : Object { }
  public class Shader : Object
  {
    /// <summary>
    /// Any name gives a new shader in this stub, unlike Unity, which returns null for a shader it
    /// cannot find.
    /// </summary>
    public static Shader Find(string name) { return new Shader { name = name }; }
  }
  public enum FilterMode { Point, Bilinear, Trilinear }
  public class Material : Object { public Texture mainTexture = new Texture(); }
  public class Font : Object { public Material material = new Material(); }

  public class Collider2D : Behaviour { public bool isTrigger; }
  public class BoxCollider2D : Collider2D { public Vector2 size; }
  public class CircleCollider2D : Collider2D { }
  public class Animator : Behaviour { }

  public class Camera : Behaviour
  {
    public float orthographicSize = 5f;
    /// <summary>
    /// The ratio is fixed in this stub, whereas Unity works the aspect out from the screen or
    /// target texture size.
    /// </summary>
    public float aspect = 170f / 300f;
    /// <summary>
    /// This stub takes the first camera on an active object, whatever its tag, while Unity's
    /// Camera.main looks for an enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main { get { return GameObject.all.SelectMany(g => g.components).OfType<Camera>().FirstOrDefault(c => c.gameObject.activeInHierarchy); } }
  }

  /// <summary>Audio device stand-in: records what it was asked to play.</summary>
  public class AudioSource : Behaviour
  {
    public readonly List<AudioClip> played = new List<AudioClip>();
    public void PlayOneShot(AudioClip clip) { played.Add(clip); }
  }

  /// <summary>Platform leaderboard stand-in: counts the requests to show it.</summary>
  public static class Social
  {
    public static int leaderboardShown;
    public static void ShowLeaderboardUI() { leaderboardShown++; }
  }

  /// <summary>Screen capture stand-in: the texture carries the text of the screen (Host.Dump).</summary>
  public static class ScreenCapture
  {
    public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D { name = Host.Dump() }; }
  }

  public static class Gizmos
  {
    public static Color color { get; set; }
    /// <summary>
    /// Draws nothing in this stub; in Unity the wire cube appears in the editor's scene view.
    /// </summary>
    public static void DrawWireCube(Vector3 center, Vector3 size) { }
  }

  public static class Resources
  {
    /// <summary>Host setting: the folder that stands in for the project's Resources folders.</summary>
    public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
    static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

    public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

    /// <summary>
    /// A TextAsset from &lt;path&gt;.txt, a ScriptableObject from &lt;path&gt;.json (OnEnable after the
    /// data), null when the file is missing; art is a blank placeholder.
    /// </summary>
    public static Object Load(string path, Type type)
    {
      if (loaded.TryGetValue((path, type), out Object cached) && cached)
        return cached;
      Object result = null;
      string file = Path.Combine(root, path);
      if (typeof(TextAsset).IsAssignableFrom(type))
      {
        if (File.Exists(file + ".txt"))
          result = new TextAsset { text = File.ReadAllText(file + ".txt") };
      }
      else if (typeof(ScriptableObject).IsAssignableFrom(type))
      {
        if (File.Exists(file + ".json"))
        {
          var so = (ScriptableObject)Activator.CreateInstance(type, true);
          JsonConvert.PopulateObject(File.ReadAllText(file + ".json"), so, JsonUtility.settings);
          so.Enable();
          result = so;
        }
      }
      else if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
      {
        // Art types come back as blank objects here even when no file exists at the path, unlike
        // Unity, which returns null for a missing asset; components and GameObjects always give
        // null in this stub, where Unity can load a prefab.
        result = (Object)Activator.CreateInstance(type, true);
      }
      if (result != null)
      {
        result.name = Path.GetFileName(path);
        loaded[(path, type)] = result;
      }
      return result;
    }

    public static void UnloadAsset(Object assetToUnload)
    {
      foreach (var key in loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList())
        loaded.Remove(key);
    }

    internal static void Clear() { loaded.Clear(); }
  }

  /// <summary>JSON as Unity serializes: public and [SerializeField] fields by name; asset references by path.</summary>
  public static class JsonUtility
  {
    internal static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
      ContractResolver = new FieldResolver(),
      ObjectCreationHandling = ObjectCreationHandling.Replace,
      Converters = { new AssetConverter() }
    };

    public static string ToJson(object obj, bool prettyPrint = false)
    {
      return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
    }
    public static T FromJson<T>(string json)
    {
      // This stub fills any type, ScriptableObjects included, whereas Unity's FromJson throws for
      // types derived from UnityEngine.Object and leaves those to FromJsonOverwrite.
      var obj = (T)Activator.CreateInstance(typeof(T), true);
      JsonConvert.PopulateObject(json, obj, settings);
      return obj;
    }

    class FieldResolver : DefaultContractResolver
    {
      protected override List<MemberInfo> GetSerializableMembers(Type type)
      {
        var members = new List<MemberInfo>();
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
          members.AddRange(t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
        if (typeof(Object).IsAssignableFrom(type))
          members.Add(typeof(Object).GetProperty("name"));
        return members;
      }
      protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
      {
        JsonProperty p = base.CreateProperty(member, memberSerialization);
        p.Readable = p.Writable = true;
        return p;
      }
    }

    /// <summary>An engine object in the data: a string is an asset path, an object is the asset inline.</summary>
    class AssetConverter : JsonConverter
    {
      public override bool CanWrite { get { return false; } }
      public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }
      public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
      public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
      {
        if (reader.TokenType == JsonToken.Null)
          return null;
        if (reader.TokenType == JsonToken.String)
          return Resources.Load((string)reader.Value, objectType);
        var obj = (Object)Activator.CreateInstance(objectType, true);
        serializer.Populate(reader, obj);
        (obj as ScriptableObject)?.Enable();
        return obj;
      }
    }
  }

  [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
  [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
  public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
  public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
  public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
  public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
  public sealed class ExecuteInEditMode : Attribute { }
  public sealed class CreateAssetMenuAttribute : Attribute
  {
    public string fileName { get; set; }
    public string menuName { get; set; }
  }
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class RequireComponent : Attribute
  {
    public Type m_Type0, m_Type1;
    public RequireComponent(Type requiredComponent, Type requiredComponent2 = null)
    {
      m_Type0 = requiredComponent;
      m_Type1 = requiredComponent2;
    }
  }
}

/// <summary>Stand-in for the platform's share sheet (a native plug-in): keeps what it is handed.</summary>
public static class ShareSheet
{
  public static readonly System.Collections.Generic.List<UnityEngine.Texture2D> shared = new System.Collections.Generic.List<UnityEngine.Texture2D>();
  public static void Share(UnityEngine.Texture2D image) { shared.Add(image); }
}
