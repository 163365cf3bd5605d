// Stand-in for the Unity engine (not the engine): the scene's objects and the per-frame message order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly HashSet<GameObject> dontDestroy = new HashSet<GameObject>();
        internal static string levelToLoad;
        private static Collider2D hovered, pressed;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // --- messages
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static bool Call(MonoBehaviour mb, string name, object arg = null) { object r; return Call(mb, name, arg, out r); }
        internal static bool Call(MonoBehaviour mb, string name, object arg, out object result)
        {
            result = null;
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            try { result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null); }
            catch (Exception e) { Report(e); }
            return true;
        }

        internal static void Report(Exception e) { Host.Exceptions.Add(e); Debug.LogException(e); }

        private static bool Runs(MonoBehaviour mb) { return mb.enabledField && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy; }

        private static void Each(MonoBehaviour[] all, string name) { foreach (MonoBehaviour mb in all) if (mb.started && Runs(mb)) Call(mb, name); }

        // --- activation
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb)) { c.awoken = true; return; }
            if (!c.awoken) { c.awoken = true; Call(mb, "Awake"); }
            if (mb.enabledField && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.live = true; Call(mb, "OnEnable"); }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) { if (!go.activeInHierarchy) return; if (!c.destroyed) Wake(c); }
            foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeSelfField) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                Stop(mb);
                if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
            }
            foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeSelfField) Deactivate(child.gameObject);
        }

        // --- destroy
        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                go.transform.parentField?.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Stop(mb);
                    if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
            gameObjects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) { Stop(mb); if (mb.awoken) Call(mb, "OnDestroy"); }
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
        }

        // --- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner).ToArray()) { c.done = true; coroutines.Remove(c); }
        }

        private static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                foreach (Coroutine waiting in coroutines.Where(w => w.current == c).ToArray()) if (!waiting.done) Advance(waiting);
                return;
            }
            c.current = c.routine.Current;
            c.seq++;
            c.yieldFrame = Time.frameCount;
            if (c.current is WaitForSeconds w) c.resumeAt = Time.timeD + w.seconds - 1e-6;
        }

        private static void Resume(bool endOfFrame)
        {
            foreach (var (c, seq) in coroutines.Select(c => (c, c.seq)).ToArray())
            {
                if (c.done || c.seq != seq || c.current is WaitForEndOfFrame != endOfFrame) continue;
                if (!endOfFrame && (c.yieldFrame >= Time.frameCount || c.current is WaitForSeconds && Time.timeD < c.resumeAt
                    || c.current is Coroutine other && !other.done)) continue;
                Advance(c);
            }
        }

        // --- mouse messages to the top-most collider under the mouse
        private static void MouseMessages()
        {
            Camera cam = Camera.main;
            Collider2D hit = cam == null ? null : Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
            if (hovered != hit) { Mouse(hovered, "OnMouseExit"); Mouse(hit, "OnMouseEnter"); hovered = hit; }
            Mouse(hit, "OnMouseOver");
            if (Input.GetMouseButtonDown(0)) { pressed = hit; Mouse(hit, "OnMouseDown"); }
            if (Input.GetMouseButton(0)) Mouse(pressed, "OnMouseDrag");
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                Mouse(pressed, "OnMouseUp");
                if (pressed == hit) Mouse(pressed, "OnMouseUpAsButton");
                pressed = null;
            }
        }

        private static void Mouse(Collider2D target, string message)
        {
            if (target != null && target.gameObject.activeInHierarchy)
                foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>()) if (Runs(mb)) Call(mb, message);
        }

        // --- one frame
        internal static void Step(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt;
            Time.timeD += dt;
            Input.NextFrame();
            MonoBehaviour[] all = components.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour mb in all)
            {
                if (mb.started || !Runs(mb)) continue;
                mb.started = true;
                object result;
                if (Call(mb, "Start", null, out result) && result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            // Physics runs once per frame with the frame's delta time and FixedUpdate is never
            // called, unlike Unity, which runs zero or more fixed steps per frame and calls
            // FixedUpdate before each.
            Physics2D.Step(dt);
            MouseMessages();
            Each(all, "Update");
            Resume(false);
            Each(all, "LateUpdate");
            // OnGUI is called once per frame with no event handling, unlike Unity, which calls it
            // several times per frame, once for each GUI event such as layout and repaint.
            Each(all, "OnGUI");
            Resume(true);
            for (int pass = 0; pass < 10; pass++)
            {
                var due = pendingDestroys.Where(p => p.Value <= Time.time).ToList();
                if (due.Count == 0) break;
                pendingDestroys.RemoveAll(due.Contains);
                foreach (var p in due) DestroyNow(p.Key);
            }
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                levelToLoad = null;
                dontDestroy.RemoveWhere(g => !g);
                foreach (GameObject go in gameObjects.Where(g => g.transform.parent == null && !g.isPrefab && !dontDestroy.Contains(g)).ToArray())
                    DestroyNow(go);
                Application.loadedLevelName = level;
            }
        }

        internal static void Reset()
        {
            foreach (GameObject go in gameObjects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            gameObjects.Clear(); components.Clear(); coroutines.Clear(); pendingDestroys.Clear(); dontDestroy.Clear();
            levelToLoad = null; hovered = pressed = null;
        }
    }
}
