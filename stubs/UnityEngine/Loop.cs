// Stands in for Unity's player loop, coroutines and WWW. Loop.Step is the host's own call: it runs
// one frame of 1/60 s over every component added so far.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Loop
    {
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<MonoBehaviour> loading = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> running = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int frame;

        public static void Step()
        {
            frame++;

            // As when a scene loads: Awake and OnEnable for all that are new, then Start for all.
            MonoBehaviour[] loaded = loading.ToArray();
            loading.Clear();
            foreach (MonoBehaviour behaviour in loaded)
            {
                Send(behaviour, "Awake");
                Send(behaviour, "OnEnable");
            }
            foreach (MonoBehaviour behaviour in loaded)
            {
                Send(behaviour, "Start");
            }
            running.AddRange(loaded);

            foreach (MonoBehaviour behaviour in running.ToArray())
            {
                if (behaviour.enabled)
                {
                    Send(behaviour, "Update");
                }
            }

            foreach (Routine routine in routines.ToArray())
            {
                if (routine.Ready())
                {
                    routine.Resume();
                }
            }

            Input.EndFrame();
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        // Clears the scene, the input and the clock, so that a new scene starts from nothing.
        public static void Reset()
        {
            components.Clear();
            loading.Clear();
            running.Clear();
            routines.Clear();
            frame = 0;
            Input.Reset();
        }

        internal static void Register(Component component)
        {
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                loading.Add(behaviour);
            }
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            Routine started = new Routine(routine);
            routines.Add(started);
            started.Resume();
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            routines.RemoveAll(r => r.root == routine);
        }

        static void Send(MonoBehaviour target, string message)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                // Written with its stack and passed over, as Unity's console does.
                Console.Error.WriteLine(e);
            }
        }

        sealed class Routine
        {
            internal readonly IEnumerator root;
            readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            object waitingFor;
            int yieldFrame;
            float resumeTime;

            internal Routine(IEnumerator root)
            {
                this.root = root;
                stack.Push(root);
            }

            internal bool Ready()
            {
                // null and WWW wait for the next frame; WaitForEndOfFrame for the end of this one.
                switch (waitingFor)
                {
                    case WaitForSeconds _:
                        return Time.time >= resumeTime;
                    case WaitForEndOfFrame _:
                        return true;
                    default:
                        return frame > yieldFrame;
                }
            }

            // Runs to the next yield; a yielded IEnumerator runs to its end before this one goes on.
            internal void Resume()
            {
                try
                {
                    while (stack.Count > 0)
                    {
                        IEnumerator top = stack.Peek();
                        if (!top.MoveNext())
                        {
                            stack.Pop();
                        }
                        else if (top.Current is IEnumerator inner)
                        {
                            stack.Push(inner);
                        }
                        else
                        {
                            waitingFor = top.Current;
                            yieldFrame = frame;
                            if (waitingFor is WaitForSeconds wait)
                            {
                                resumeTime = Time.time + wait.seconds;
                            }
                            return;
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
                routines.Remove(this);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class WWW
    {
        readonly Task<HttpResponseMessage> request;
        string body;
        string failure;

        // Unity's WWW takes a URL without a scheme as http. A client a request takes the proxy
        // in force at the time, from http_proxy or HttpClient.DefaultProxy.
        public WWW(string url)
        {
            request = new HttpClient().GetAsync("http://" + url);
        }

        public string text
        {
            get
            {
                Finish();
                return body;
            }
        }

        public string error
        {
            get
            {
                Finish();
                return failure;
            }
        }

        void Finish()
        {
            if (body != null)
            {
                return;
            }
            try
            {
                HttpResponseMessage response = request.Result;
                body = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (AggregateException e)
            {
                body = "";
                failure = e.InnerException.Message;
            }
        }
    }
}
