// Stand-in for the Unity engine: the loop that Unity's player runs. The host calls Run to advance
// game time in fixed steps of 0.02 s; time is counted in whole steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float stepTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour owner, string method, IEnumerator routine, int due)> jobs =
            new List<(MonoBehaviour owner, string method, IEnumerator routine, int due)>();
        internal static int step;
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static GameObject pressed;
        static bool down;

        /// <summary>
        /// Empties the scene and the touches, for a new room.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            jobs.Clear();
            started.Clear();
            step = 0;
            down = false;
            Input.touches = new Touch[0];
        }

        /// <summary>
        /// Each step: Start once for each new behaviour, FixedUpdate, the touch's OnMouseDown or
        /// OnMouseUp, Update, then the Invokes and coroutines that are due.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int n = Steps(seconds); n > 0; n--)
            {
                step++;
                List<MonoBehaviour> live = new List<MonoBehaviour>();
                foreach (GameObject gameObject in objects.ToArray())
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is MonoBehaviour behaviour && behaviour && behaviour.enabled && gameObject.activeSelf)
                        {
                            live.Add(behaviour);
                        }
                    }
                }
                foreach (MonoBehaviour behaviour in live)
                {
                    if (started.Add(behaviour))
                    {
                        Call(behaviour, "Start");
                    }
                }
                Send(live, "FixedUpdate");
                if (Input.touchCount > 0 && !down)
                {
                    RaycastHit hit;
                    pressed = Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit) ? hit.collider.gameObject : null;
                    if (pressed)
                    {
                        Send(pressed.components, "OnMouseDown");
                    }
                }
                else if (Input.touchCount == 0 && down && pressed)
                {
                    Send(pressed.components, "OnMouseUp");
                }
                down = Input.touchCount > 0;
                Send(live, "Update");
                foreach (var job in jobs.FindAll(j => j.due <= step))
                {
                    jobs.Remove(job);
                    if (job.owner)
                    {
                        if (job.routine != null)
                        {
                            Resume(job.owner, job.routine);
                        }
                        else
                        {
                            Call(job.owner, job.method);
                        }
                    }
                }
            }
        }

        internal static int Steps(float seconds)
        {
            return (int)Math.Round(seconds / stepTime);
        }

        static void Send<T>(List<T> components, string method) where T : Component
        {
            foreach (T component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour)
                {
                    Call(behaviour, method);
                }
            }
        }

        // As in Unity, a method is found by name, and an exception in it is logged and ends only
        // that call.
        internal static object Call(MonoBehaviour owner, string method)
        {
            MethodInfo info = owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return info == null ? null : info.Invoke(owner, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        // Runs a coroutine to its next yield; WaitForSeconds brings it back when that time is up.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    jobs.Add((owner, null, routine, step + Steps(((WaitForSeconds)routine.Current).seconds)));
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }
    }
}
