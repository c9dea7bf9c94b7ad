// Stand-in for the Unity engine, not the engine: objects, behaviours and the frame loop as the game's
// scripts use them. Host holds the few members that only the host program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // A destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : (object)a == b;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object obj) => obj != null;

    // Takes effect at the end of the frame.
    public static void Destroy(Object obj) => Host.dying.Add(obj);
    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    internal bool kept;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        // Each change of state prints a line in this stub; Unity's SetActive prints nothing.
        if(value != activeSelf)
            Host.Print(name + (value ? " shown" : " hidden"));
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this, name = name };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    public void SendMessage(string methodName, object value = null)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            behaviour.Call(methodName, value == null ? new object[0] : new[] { value });
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;

    public T GetComponentInParent<T>()
    {
        T found = GetComponent<T>();
        return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
    internal bool awoken, started;
    public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;

    // The engine's messages: a method found by name and argument count, private ones included.
    internal void Call(string method, params object[] args)
    {
        MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
        // A missing method is skipped silently, unlike Unity's SendMessage, which by default logs
        // an error when no receiver is found.
        if(m == null)
            return;
        object[] values = args.Select((a, i) => a is IConvertible ? Convert.ChangeType(a, m.GetParameters()[i].ParameterType) : a).ToArray();
        m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, values, null);
    }
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    public void StopAllCoroutines() => Host.routines.ForEach(r => r.done |= r.owner == this);
}

public class ScriptableObject : Object
{
    /// <summary>
    /// The instance is named after its type in this stub; Unity's CreateInstance leaves the name
    /// unset.
    /// </summary>
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
}

// Nothing rotates, so right is always +x; setting parent keeps the local values.
public class Transform : Component
{
    public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
    public Transform parent;
    public Vector3 right => new Vector3(1, 0, 0);
    public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
    public Transform Find(string name) => Host.objects.FirstOrDefault(o => o.transform.parent == this && o.name == name)?.transform;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
        set => localPosition = parent == null ? value : Divide(value - parent.position, parent.lossyScale);
    }

    static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
}

public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
public class CreateAssetMenuAttribute : Attribute { public string menuName; }

public class WaitForSeconds
{
    public readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Host
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Object> dying = new List<Object>();
    internal static readonly List<Routine> routines = new List<Routine>();
    static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    static int frames;

    internal class Routine
    {
        public Behaviour owner;
        public IEnumerator body;
        public float resumeAt;
        public bool done;
    }

    public static void Register(int buildIndex, Action buildScene) => scenes[buildIndex] = buildScene;
    public static void Print(string text) => Console.WriteLine(FormattableString.Invariant($"[{Time.time:0.00}] {text}"));

    // For tests: every object goes, kept ones too, and time and input start again.
    public static void Reset()
    {
        objects.ToList().ForEach(Kill);
        routines.Clear();
        Time.time = frames = 0;
        (Input.horizontal, Input.jump, Application.hasQuit) = (0, false, false);
    }

    internal static void Load(int buildIndex)
    {
        objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(Kill);
        touching.Clear();
        // The scene is built during the call here, while Unity's LoadScene finishes loading only
        // in the next frame.
        scenes[buildIndex]();
        Print("scene " + buildIndex + " loaded");
        Wake();
        Flush();
    }

    // One frame: Awake of new behaviours (what they destroy goes before their Start), Start,
    // FixedUpdate, the physics step, triggers, Update, coroutines, pending destroys.
    public static void Frame()
    {
        Time.time = ++frames * Time.deltaTime;
        Wake();
        Flush();
        foreach (Behaviour b in Live().Where(b => !b.started))
        {
            b.started = true;
            b.Call("Start");
        }
        // FixedUpdate runs exactly once a frame here; Unity runs it on its own fixed step, zero or
        // more times per frame.
        Live().ForEach(b => b.Call("FixedUpdate"));
        foreach (Rigidbody2D body in Live<Rigidbody2D>())
            body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
        Triggers();
        Live().ForEach(b => b.Call("Update"));
        foreach (Routine r in routines.ToList())
            if(!r.done && !r.owner.destroyed && Time.time >= r.resumeAt - 0.001f)
                Step(r);
        routines.RemoveAll(r => r.done || r.owner.destroyed);
        Flush();
    }

    internal static void StartCoroutine(Behaviour owner, IEnumerator body)
    {
        routines.Add(new Routine { owner = owner, body = body });
        Step(routines[^1]);
    }

    static void Step(Routine r)
    {
        // A routine may stop itself while it runs.
        if(!r.body.MoveNext())
            r.done = true;
        r.resumeAt = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
    }

    internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
    static List<Behaviour> Live() => Live<Behaviour>().Where(b => b.enabled).ToList();

    static void Wake()
    {
        foreach (Behaviour b in Live<Behaviour>().Where(b => !b.awoken))
        {
            b.awoken = true;
            b.Call("Awake");
        }
    }

    // A collider with a Rigidbody2D that starts or stops overlapping a trigger tells both objects.
    static void Triggers()
    {
        List<Collider2D> colliders = Live<Collider2D>();
        HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>(
            from a in colliders where a.GetComponent<Rigidbody2D>() != null
            from b in colliders where b.isTrigger && b.gameObject != a.gameObject && a.Overlaps(b)
            select (a, b));
        foreach ((Collider2D a, Collider2D b) in now.Except(touching))
            Tell(a, b, "OnTriggerEnter2D");
        foreach ((Collider2D a, Collider2D b) in touching.Except(now))
            Tell(a, b, "OnTriggerExit2D");
        touching = now;
    }

    static void Tell(Collider2D a, Collider2D b, string message)
    {
        a.gameObject.SendMessage(message, b);
        b.gameObject.SendMessage(message, a);
    }

    static void Flush()
    {
        dying.ToList().ForEach(Kill);
        dying.Clear();
    }

    static void Kill(Object obj)
    {
        if(obj is GameObject gameObject){
            objects.Where(o => o.transform.parent == gameObject.transform).ToList().ForEach(Kill);
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
        }
        obj.destroyed = true;
    }
}

public static class Time
{
    /// <summary>
    /// Every frame lasts a fixed 0.02 s here, unlike Unity, where deltaTime follows the frame rate.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float time { get; internal set; }
}

// The host holds the Horizontal axis and the Jump button.
public static class Input
{
    public static float horizontal;
    public static bool jump;
    /// <summary>
    /// The axis jumps straight to the held value here; Unity's GetAxis eases keyboard input toward
    /// it.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
    public static bool GetButton(string buttonName) => buttonName == "Jump" && jump;
}

public static class Application
{
    public static bool hasQuit;

    public static void Quit()
    {
        Host.Print("quit");
        hasQuit = true;
    }
}

public static class Debug
{
    public static void Log(object message) => Host.Print(message.ToString());
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}
