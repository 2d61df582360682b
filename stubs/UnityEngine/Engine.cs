/*
 * Stand-in for the Unity engine, not Unity itself: a plain engine that lets the game's scripts run
 * without drawing anything. This file is its heart: the scene, the frame loop, the messages sent to
 * scripts (Awake, OnEnable, Start, Update, OnGUI), coroutines, simulated time and the mouse. Engine
 * is the host's side, which Unity has no class for: the example and the tests register the scene's
 * builder, set the mouse and run frames through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        internal const float Step = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static bool building, held, down;
        internal static int frame, pending = -1;
        internal static Vector3 mouse;
        static bool heldBefore;
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static double Now => frame * (double)Step;

        // The objects of the running scene, for the host to show.
        public static IEnumerable<GameObject> Objects => objects;

        // What SceneManager.LoadScene(index) builds.
        public static void Register(int index, Action builder) {
            builders[index] = builder;
        }

        // The mouse in screen pixels from the bottom left, and whether button 0 is held.
        public static void SetMouse(Vector3 position, bool buttonHeld) {
            mouse = position;
            held = buttonHeld;
        }

        // One frame: Start for new scripts, Update, coroutines, OnGUI, end-of-frame coroutines, then a
        // scene load that was asked for.
        public static void Frame() {
            frame++;
            down = held && !heldBefore;
            heldBefore = held;
            List<MonoBehaviour> scripts = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach(MonoBehaviour script in scripts) {
                if(Live(script) && !script.started) {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            foreach(MonoBehaviour script in scripts) {
                if(Live(script) && script.started) {
                    Send(script, "Update");
                }
            }
            Resume(false);
            foreach(MonoBehaviour script in scripts) {
                if(Live(script)) {
                    Send(script, "OnGUI");
                }
            }
            Resume(true);
            if(pending >= 0) {
                Load(pending);
            }
        }

        static bool Live(MonoBehaviour script) {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        static void Load(int index) {
            pending = -1;
            foreach(GameObject g in objects) {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            building = true;
            builders[index]();
            building = false;
            foreach(GameObject g in objects.ToList()) {
                if(g.activeInHierarchy) {
                    Wake(g);
                }
            }
        }

        // An object that has just become active, and its active children: Awake the first time, then OnEnable.
        internal static void Activate(GameObject g) {
            Wake(g);
            foreach(Transform child in g.transform.children.ToList()) {
                if(child.gameObject.activeSelf) {
                    Activate(child.gameObject);
                }
            }
        }

        static void Wake(GameObject g) {
            foreach(MonoBehaviour script in g.components.OfType<MonoBehaviour>().ToList()) {
                if(!script.awoken) {
                    script.awoken = true;
                    Send(script, "Awake");
                }
                if(script.enabled) {
                    Send(script, "OnEnable");
                }
            }
        }

        // A message is found by name on the script's class or the nearest base class that declares it.
        static void Send(MonoBehaviour script, string message) {
            (Type, string) key = (script.GetType(), message);
            if(!messages.TryGetValue(key, out MethodInfo method)) {
                for(Type type = script.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType) {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Resume(bool endOfFrame) {
            foreach(Coroutine routine in routines.ToList()) {
                if(!routine.stopped && !routine.done && (endOfFrame ? routine.wait is WaitForEndOfFrame : routine.Due())) {
                    routine.Step();
                }
            }
            routines.RemoveAll(r => r.stopped || r.done);
        }

        // A coroutine stops when its object is deactivated or destroyed.
        internal static void StopRoutines() {
            foreach(Coroutine routine in routines) {
                routine.stopped |= routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy;
            }
            routines.RemoveAll(r => r.stopped);
        }
    }

    public sealed class Coroutine {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal object wait;
        internal bool done, stopped;
        int frame;
        double until;
        Coroutine waiter;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            this.routine = routine;
        }

        // Null waits for the next frame, WaitForSeconds for its time; a nested coroutine resumes its waiter.
        internal bool Due() {
            return Engine.frame > frame && (wait == null || wait is WaitForSeconds && Engine.Now >= until);
        }

        // Runs up to the next yield; a yielded IEnumerator runs as a nested coroutine that is waited for.
        internal void Step() {
            while(!stopped) {
                if(!routine.MoveNext()) {
                    done = true;
                    waiter?.Step();
                    return;
                }
                wait = routine.Current;
                frame = Engine.frame;
                if(wait is IEnumerator nested) {
                    wait = owner.StartCoroutine(nested);
                }
                if(wait is WaitForSeconds seconds) {
                    until = Engine.Now + seconds.seconds;
                }
                if(!(wait is Coroutine child)) {
                    return;
                }
                if(!child.done) {
                    child.waiter = this;
                    return;
                }
            }
        }
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame {
    }

    // Simulated: one fixed step a frame, so runs are fast and repeatable.
    public static class Time {
        public static float deltaTime => Engine.Step;
        public static float realtimeSinceStartup => (float)Engine.Now;
    }

    public static class Input {
        public static Vector3 mousePosition => Engine.mouse;

        public static bool GetMouseButton(int button) {
            return button == 0 && Engine.held;
        }

        // Only in the first frame the button is held.
        public static bool GetMouseButtonDown(int button) {
            return button == 0 && Engine.down;
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // At the end of this frame every object of the running scene is destroyed and the scene is built again.
        public static void LoadScene(int sceneBuildIndex) {
            Engine.pending = sceneBuildIndex;
        }
    }
}
