// Stand-in for the engine's player loop (UnityEngine): the part of the host that calls the scripts.
// Not the engine: a plain loop that a host program (example/, tests) drives with Step, after it has
// built the objects a scene would hold. Own code, written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Repeat> invokes = new List<Repeat>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static List<GameObject> mouseDownOn = new List<GameObject>();
        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        // What the scripts asked of the host: a level to load, to quit; and every logged line.
        public static string levelAsked;
        public static bool quitAsked;
        public static List<string> log = new List<string>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            object wait;
            int frame;
            float until;

            // Runs to the next yield; false once the routine is over.
            public bool Advance()
            {
                try
                {
                    if (!body.MoveNext()) return false;
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    return false;
                }
                wait = body.Current;
                frame = Time.frameCount;
                if (wait is WaitForSeconds w) until = Time.time + w.seconds;
                return true;
            }

            public bool Ready()
            {
                if (Time.frameCount <= frame) return false;
                if (wait is WaitForSeconds) return Time.time >= until;
                if (wait is WWW www) return www.isDone;
                return true;
            }
        }

        internal class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float next, rate;
        }

        // One frame of `seconds` (scaled by Time.timeScale).
        public static void Step(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started || !IsLive(mb)) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in Live()) if (mb.started && IsLive(mb)) Call(mb, "Update");
            RunInvokes();
            RunRoutines();
            // Contacts are found once per Step, after Update; in Unity, trigger and collision
            // messages come from the physics step, before Update.
            RunContacts();
            RunMouse();
            RunDestroys();
            Input.keysDown.Clear();
            Input.mouseWentDown = Input.mouseWentUp = false;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            destroyQueue.Clear();
            routines.Clear();
            invokes.Clear();
            touching.Clear();
            mouseDownOn.Clear();
            log.Clear();
            levelAsked = null;
            quitAsked = false;
            Time.time = Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.keysDown.Clear();
            Input.mouseHeld = Input.mouseWentDown = Input.mouseWentUp = false;
            Input.touches = new Touch[0];
            PlayerPrefs.DeleteAll();
            Application.loadedLevelName = "";
            Application.loadedLevel = 0;
            AudioListener.pause = false;
            AdMobAndroid.bannerShowing = false;
            GoogleAnalytics.instance = null;
            GoogleIABManager.purchaseSucceededEvent = null;
            GoogleIABManager.purchaseFailedEvent = null;
            GPGManager.authenticationSucceededEvent = GPGManager.authenticationFailedEvent = null;
            GPGManager.userSignedOutEvent = null;
            GoogleCloudMessagingManager.registrationSucceededEvent = null;
        }

        // The key counts as pressed during the next Step.
        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        public static void MoveMouse(Vector2 position) { Input.mousePosition = position; }

        public static void MouseDown(Vector2 position)
        {
            MoveMouse(position);
            Input.mouseHeld = Input.mouseWentDown = true;
        }

        public static void MouseUp()
        {
            Input.mouseHeld = false;
            Input.mouseWentUp = true;
        }

        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours()).ToList();
        }

        static bool IsLive(MonoBehaviour mb) { return mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

        static MethodInfo Method(Type type, string name, bool withArgument)
        {
            if (methods.TryGetValue((type, name, withArgument), out MethodInfo found)) return found;
            MethodInfo[] all = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
            found = all.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? all.FirstOrDefault();
            methods[(type, name, withArgument)] = found;
            return found;
        }

        // Calls the method if the script has it; an IEnumerator result runs as a coroutine. A
        // script's exception is logged, as the engine logs it, and the frame goes on.
        internal static bool Call(MonoBehaviour mb, string name, object argument = null, bool withArgument = false)
        {
            MethodInfo m = Method(mb.GetType(), name, withArgument);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { argument } : null);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
            return true;
        }

        internal static bool Deliver(GameObject go, string name, object argument, bool withArgument = false)
        {
            bool received = false;
            foreach (MonoBehaviour mb in go.Behaviours()) if (mb) received |= Call(mb, name, argument, withArgument);
            return received;
        }

        internal static void Send(GameObject go, string name, object argument)
        {
            if (!Deliver(go, name, argument, argument != null))
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static void RunInvokes()
        {
            foreach (Repeat r in invokes.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { invokes.Remove(r); continue; }
                if (Time.time < r.next || !invokes.Contains(r)) continue;
                r.next += r.rate;
                if (r.rate <= 0) invokes.Remove(r);
                Call(r.owner, r.method);
            }
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.Ready() && !r.Advance()) routines.Remove(r);
            }
        }

        internal static List<Collider> Colliders()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
                .Where(c => c.enabled).ToList();
        }

        // Trigger and collision messages from collider bounds that start or stop overlapping.
        static void RunContacts()
        {
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
                        now.Add(all[i].id < all[j].id ? (all[i], all[j]) : (all[j], all[i]));
            foreach ((Collider a, Collider b) in now)
            {
                if (touching.Contains((a, b))) continue;
                // Any two colliders on different objects qualify here, with or without a
                // Rigidbody; Unity sends these messages only when one of the pair has a Rigidbody.
                if (a.isTrigger || b.isTrigger)
                {
                    Deliver(a.gameObject, "OnTriggerEnter", b, true);
                    Deliver(b.gameObject, "OnTriggerEnter", a, true);
                }
                else
                {
                    Deliver(a.gameObject, "OnCollisionEnter", new Collision { collider = b }, true);
                    Deliver(b.gameObject, "OnCollisionEnter", new Collision { collider = a }, true);
                }
            }
            // Only trigger pairs get an exit message, and no Stay message is ever sent; Unity also
            // sends OnCollisionExit, OnTriggerStay and OnCollisionStay.
            foreach ((Collider a, Collider b) in touching)
            {
                if (now.Contains((a, b)) || !all.Contains(a) || !all.Contains(b) || !(a.isTrigger || b.isTrigger)) continue;
                Deliver(a.gameObject, "OnTriggerExit", b, true);
                Deliver(b.gameObject, "OnTriggerExit", a, true);
            }
            touching = now;
        }

        static void RunMouse()
        {
            if (Input.mouseWentDown)
            {
                // Only GUITextures are hit-tested here; Unity also sends OnMouseDown and OnMouseUp
                // to objects whose collider is under the mouse.
                mouseDownOn = objects.Where(g => g.activeInHierarchy && g.guiTexture && g.guiTexture.enabled
                    && g.guiTexture.HitTest(Input.mousePosition)).ToList();
                foreach (GameObject go in mouseDownOn) Deliver(go, "OnMouseDown", null);
            }
            if (Input.mouseWentUp)
            {
                foreach (GameObject go in mouseDownOn.Where(g => g)) Deliver(go, "OnMouseUp", null);
                mouseDownOn.Clear();
            }
        }

        static void RunDestroys()
        {
            List<Object> queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object o in queue)
            {
                if (!o) continue;
                if (o is GameObject go) DestroyObject(go);
                else if (o is Component c && !(c is Transform)) DestroyComponent(c);
            }
        }

        static void DestroyComponent(Component c)
        {
            // Only OnDisable is called here; Unity also calls OnDestroy on a destroyed script.
            if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        static void DestroyObject(GameObject root)
        {
            foreach (GameObject go in root.Tree())
            {
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                objects.Remove(go);
            }
            root.transform.SetParent(null);
        }
    }
}
