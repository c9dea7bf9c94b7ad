// Stand-in for the Unity engine, not the engine: its loop, scenes, time, input and log. Host holds
// the few members that only the host program calls; what a player would see and hear is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> dying = new List<Object>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frames;

        class Routine
        {
            public Behaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public bool done;
        }

        /// <summary>The builder that creates the objects of the scene with that build index.</summary>
        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static void Print(string text) => Console.WriteLine(FormattableString.Invariant($"[{Time.time:0.00}] {text}"));

        /// <summary>Destroys every object, kept ones too, and sets time and input back to the start.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Kill);
            routines.Clear();
            touching.Clear();
            frames = 0;
            Time.time = 0;
            Input.horizontal = 0;
            Input.jump = false;
            Application.hasQuit = false;
        }

        internal static void Load(int buildIndex)
        {
            objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(Kill);
            touching.Clear();
            scenes[buildIndex]();
            Print("scene " + buildIndex + " loaded");
            Wake();
            Flush();
        }

        /// <summary>One frame: Start, FixedUpdate, physics, triggers, Update, coroutines, destroys.</summary>
        public static void Frame()
        {
            Time.time = ++frames * Time.deltaTime;
            Wake();
            foreach (Behaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            Live().ForEach(b => b.Call("FixedUpdate"));
            foreach (Rigidbody2D body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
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
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void StopCoroutines(Behaviour owner) => routines.Where(r => r.owner == owner).ToList().ForEach(r => r.done = true);

        internal static List<Collider2D> Colliders() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static void Step(Routine r)
        {
            if(!r.body.MoveNext())
                r.done = true;
            else
                r.resumeAt = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
        }

        static List<Behaviour> Live() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();

        static void Wake()
        {
            foreach (Behaviour b in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                b.Call("Awake");
            }
        }

        /// <summary>A collider with a Rigidbody2D starting or stopping to overlap a trigger tells both objects.</summary>
        static void Triggers()
        {
            List<Collider2D> colliders = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>(
                from a in colliders where a.GetComponent<Rigidbody2D>() != null
                from b in colliders where b.isTrigger && b.gameObject != a.gameObject && a.Overlaps(b)
                select (a, b));
            foreach ((Collider2D a, Collider2D b) in now.Except(touching).ToList())
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in touching.Except(now).ToList())
            {
                a.gameObject.SendMessage("OnTriggerExit2D", b);
                b.gameObject.SendMessage("OnTriggerExit2D", a);
            }
            touching = now;
        }

        static void Flush()
        {
            dying.ToList().ForEach(Kill);
            dying.Clear();
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if(obj is GameObject gameObject){
                gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(gameObject);
                objects.Where(o => o.transform.parent == gameObject.transform).ToList().ForEach(Kill);
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    /// <summary>The host holds the Horizontal axis and the Jump button down.</summary>
    public static class Input
    {
        public static float horizontal;
        public static bool jump;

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

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the scene.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
    }
}
