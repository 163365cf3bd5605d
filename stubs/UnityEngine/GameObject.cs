// Stand-in for the Unity engine (not the engine): scene object holding components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool isPrefab;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var t = new Transform { gameObject = this };
            this.components.Add(t);
            PlayerLoop.components.Add(t);
            PlayerLoop.gameObjects.Add(this);
            foreach (Type type in components) AddComponent(type);
        }

        public string tag { get; set; } = "Untagged";
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfField || t.gameObject.isPrefab) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy) { if (value) PlayerLoop.Activate(this); else PlayerLoop.Deactivate(this); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            PlayerLoop.components.Add(c);
            if (c is MonoBehaviour) Host.Fill(c, 0);
            c.OnAdded();
            if (activeInHierarchy) PlayerLoop.Wake(c);
            return c;
        }

        public T GetComponent<T>() { if (destroyed) throw new MissingReferenceException(name + " is destroyed"); return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return InTree(includeInactive).OfType<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return InTree(includeInactive).OfType<T>().ToArray(); }

        private IEnumerable<Component> InTree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (Component c in components.ToArray()) yield return c;
            foreach (Transform child in transform.children.ToArray())
                foreach (Component c in child.gameObject.InTree(includeInactive)) yield return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                    received |= PlayerLoop.Call(mb, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            bool fromRoot = path[0].Length == 0;
            foreach (GameObject go in PlayerLoop.gameObjects.ToArray())
            {
                if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
                Transform t = go.transform;
                int i = path.Length - 2;
                for (; i >= (fromRoot ? 1 : 0) && t.parent != null && t.parent.name == path[i]; i--) t = t.parent;
                if (i < (fromRoot ? 1 : 0) && (!fromRoot || t.parent == null)) return go;
            }
            return null;
        }

        // Old shortcut properties
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
    }
}
