// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        private Transform transformValue;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            isAsset = template;
            transformValue = new Transform();
            Attach(transformValue);
        }

        public GameObject gameObject => this;

        public Transform transform => transformValue;

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy => !isAsset && ActiveChain;

        internal bool ActiveChain => !destroyed && activeSelfValue && (transformValue.parentValue == null || transformValue.parentValue.gameObject.ActiveChain);

        public void SetActive(bool value)
        {
            if (activeSelfValue != value)
            {
                activeSelfValue = value;
                Refresh();
            }
        }

        internal void Refresh()
        {
            foreach (Component c in components.ToArray())
            {
                c.Refresh();
            }
            foreach (Transform child in transformValue.children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }

        private void Attach(Component c)
        {
            c.gameObjectValue = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);

        public Component AddComponent(Type type) => AddComponent(type, true);

        internal Component AddComponent(Type type, bool addRequired)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transformValue is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return type.IsInstanceOfType(transformValue) ? transformValue : null;
            }
            if (addRequired)
            {
                AddRequired(type);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            c.Refresh();
            return c;
        }

        internal void AddRequired(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
        }

        private void ReplaceTransform(Transform t)
        {
            Transform old = transformValue;
            t.CopyLocal(old);
            t.parentValue = old.parentValue;
            if (old.parentValue != null)
            {
                old.parentValue.children[old.parentValue.children.IndexOf(old)] = t;
            }
            t.children.AddRange(old.children);
            t.children.ForEach(child => child.parentValue = t);
            t.gameObjectValue = this;
            components[components.IndexOf(old)] = t;
            transformValue = t;
            old.MarkDestroyed();
        }

        public Component GetComponent(Type type) => components.Find(c => !c.destroyed && type.IsInstanceOfType(c));

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, !includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool activeOnly)
        {
            if (activeOnly && !ActiveChain)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t)
                {
                    found.Add(t);
                }
            }
            transformValue.children.ForEach(child => child.gameObject.Collect(found, activeOnly));
        }

        internal override void DestroyNow(bool allowAssets)
        {
            if (destroyed || destroying || (isAsset && !allowAssets))
            {
                if (!destroyed && !destroying)
                {
                    base.DestroyNow(false);
                }
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Gather(tree);
            tree.ForEach(go => go.destroying = true);
            tree.ForEach(go => Array.ForEach(go.components.ToArray(), c => c.SendDisable()));
            tree.ForEach(go => Array.ForEach(go.components.ToArray(), c => c.SendDestroy()));
            foreach (GameObject go in tree)
            {
                go.components.ForEach(c => c.MarkDestroyed());
                go.MarkDestroyed();
            }
            transformValue.Attach(null);
        }

        private void Gather(List<GameObject> tree)
        {
            tree.Add(this);
            transformValue.children.ForEach(child => child.gameObject.Gather(tree));
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject => gameObjectValue;

        public Transform transform => gameObjectValue.transform;

        public T GetComponent<T>() => gameObjectValue.GetComponent<T>();

        public Component GetComponent(Type type) => gameObjectValue.GetComponent(type);

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObjectValue.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObjectValue.GetComponentsInChildren<T>(includeInactive);

        internal virtual void Refresh()
        {
        }

        internal virtual void SendDisable()
        {
        }

        internal virtual void SendDestroy()
        {
        }

        internal override void DestroyNow(bool allowAssets)
        {
            if (destroyed || destroying || gameObjectValue.destroying)
            {
                return;
            }
            if (this is Transform || (gameObjectValue.isAsset && !allowAssets))
            {
                Debug.LogError("Can't destroy " + GetType().Name + " of " + name + ".");
                return;
            }
            destroying = true;
            SendDisable();
            SendDestroy();
            gameObjectValue.components.Remove(this);
            MarkDestroyed();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }

        public Vector3 localEulerAngles { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // World position is the parent's position plus localPosition, ignoring the parent's
            // rotation and scale, which Unity applies. eulerAngles likewise just add.
            get => parentValue == null ? localPosition : parentValue.position + localPosition;
            set => localPosition = parentValue == null ? value : value - parentValue.position;
        }

        public Vector3 eulerAngles
        {
            get => parentValue == null ? localEulerAngles : parentValue.eulerAngles + localEulerAngles;
            set => localEulerAngles = parentValue == null ? value : value - parentValue.eulerAngles;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(eulerAngles);
            set => eulerAngles = value.eulerAngles;
        }

        /// <summary>
        /// Adds eulers to localEulerAngles and ignores relativeTo, where Unity composes the
        /// rotation in the given space.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => localEulerAngles += eulers;

        public Transform parent => parentValue;

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, null) ? parentValue == null : newParent.IsChildOf(this))
            {
                return;
            }
            Vector3 worldPosition = position;
            Vector3 worldEuler = eulerAngles;
            Attach(newParent);
            if (worldPositionStays)
            {
                position = worldPosition;
                eulerAngles = worldEuler;
            }
            gameObject.Refresh();
        }

        internal void Attach(Transform newParent)
        {
            parentValue?.children.Remove(this);
            parentValue = newParent;
            newParent?.children.Add(this);
        }

        internal void CopyLocal(Transform source)
        {
            localPosition = source.localPosition;
            localEulerAngles = source.localEulerAngles;
            localScale = source.localScale;
        }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentValue)
            {
                if (ReferenceEquals(t, other))
                {
                    return true;
                }
            }
            return false;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current?.children.Find(c => c.gameObject.name == part);
            }
            return current;
        }

        /// <summary>
        /// A root always gives 0 here, where Unity gives its index among the scene's root objects.
        /// SetSiblingIndex does nothing on a root.
        /// </summary>
        public int GetSiblingIndex() => parentValue == null ? 0 : parentValue.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
                parentValue.children.Insert(Math.Clamp(index, 0, parentValue.children.Count), this);
            }
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        internal RectTransform()
        {
        }
    }
}
