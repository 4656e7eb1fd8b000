// A plain stand-in for the Unity engine: the frame loop that wakes and drives the scripts, and the engine's static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class FrameLoop
    {
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        static float fixedTime;
        static float frameTime;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
        }

        public static void RunFrame()
        {
            RunFrame(Time.fixedDeltaTime);
        }

        public static void RunFrame(float deltaTime)
        {
            frameTime = deltaTime;
            // Only Awake is sent; Unity also calls OnEnable and Start before a script's first
            // Update, which this loop never does.
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => !b.awake))
            {
                behaviour.awake = true;
                behaviour.Send("Awake");
            }
            for (; fixedTime < Time.time + deltaTime; fixedTime += Time.fixedDeltaTime)
            {
                Broadcast("FixedUpdate");
                StepPhysics();
                Resume(wait => wait is WaitForFixedUpdate);
            }
            Broadcast("Update");
            Resume(wait => wait == null || wait is WaitForSeconds);
            Resume(wait => wait is WaitForEndOfFrame);
            Input.buttonsDown.Clear();
            Time.time += deltaTime;
        }

        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / Time.fixedDeltaTime); frame > 0; frame--)
            {
                RunFrame();
            }
        }

        public static void Clear()
        {
            components.Clear();
            routines.Clear();
            Input.buttonsDown.Clear();
            Time.time = 0f;
            fixedTime = 0f;
        }

        internal static List<T> Active<T>() where T : Component
        {
            return components.OfType<T>().Where(c => c.gameObject.activeInHierarchy).ToList();
        }

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            Advance(new Routine { owner = owner, body = body });
        }

        static void Advance(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                var delay = routine.body.Current as WaitForSeconds;
                routine.due = Time.time + (delay != null ? delay.seconds : routine.body.Current == null ? frameTime : 0f);
                routines.Add(routine);
            }
        }

        static void Resume(Func<object, bool> ready)
        {
            foreach (var routine in routines.FindAll(r => r.owner.gameObject.activeInHierarchy && ready(r.body.Current) && r.due <= Time.time))
            {
                routines.Remove(routine);
                Advance(routine);
            }
        }

        static void Broadcast(string message)
        {
            foreach (var behaviour in Active<MonoBehaviour>())
            {
                behaviour.Send(message);
            }
        }

        static void StepPhysics()
        {
            foreach (var body in Active<Rigidbody2D>())
            {
                if (!body.isKinematic)
                {
                    body.velocity += (new Vector2(0f, -9.81f) + body.force / body.mass) * Time.fixedDeltaTime;
                }
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            var colliders = Active<Collider2D>();
            foreach (var trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (var other in colliders.Where(c => c != trigger && c.attachedRigidbody != null && trigger.Overlaps(c)))
                {
                    foreach (var script in Active<MonoBehaviour>().Where(s => s.gameObject == trigger.gameObject))
                    {
                        script.Send("OnTriggerStay2D", other);
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float fixedDeltaTime
        {
            // Fixed at 0.02 s here; in Unity 0.02 is only the default and can be changed.
            get { return 0.02f; }
        }
    }

    public static class Input
    {
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        /// <summary>
        /// A writable field here so callers can place the pointer; Unity's Input.mousePosition is
        /// read-only.
        /// </summary>
        public static Vector3 mousePosition;

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        public static void PressButton(string buttonName)
        {
            buttonsDown.Add(buttonName);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int seed
        {
            set { generator = new System.Random(value); }
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message, Object context)
        {
            // The context argument is ignored; Unity uses it to link the message to that object in
            // the editor.
            Console.Error.WriteLine(message);
        }

        /// <summary>
        /// Draws nothing, whereas Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public class WaitForFixedUpdate
    {
    }

    public class WaitForEndOfFrame
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
