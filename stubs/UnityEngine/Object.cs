// Stand-in for the Unity engine (UnityEngine): Object, its lifetime, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;
        internal static readonly List<Object> live = new List<Object>();

        private string objectName = "";
        private int instanceId;
        internal bool destroyed;
        internal bool destroying;
        internal bool isAsset;

        public Object()
        {
            Register();
        }

        private void Register()
        {
            instanceId = ++nextId;
            live.Add(this);
        }

        public string name
        {
            get => this is Component c && c.gameObjectValue != null ? c.gameObjectValue.name : objectName;
            set
            {
                if (this is Component c && c.gameObjectValue != null)
                {
                    c.gameObjectValue.name = value;
                }
                else
                {
                    objectName = value;
                }
            }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;

        public override int GetHashCode() => instanceId;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null);
            bool bNull = ReferenceEquals(b, null);
            if (aNull || bNull)
            {
                return (aNull || a.destroyed) && (bNull || b.destroyed);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Clone(original, null, position, rotation);

        /// <summary>
        /// Calls DestroyNow straight away rather than queuing it, while Unity postpones the actual
        /// destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => obj?.DestroyNow(false);

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in live.ToArray())
            {
                GameObject go = o as GameObject ?? (o as Component)?.gameObjectValue;
                if (o is T t && !o.destroyed && !o.isAsset && (go == null || go.activeInHierarchy))
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        internal virtual void DestroyNow(bool allowAssets)
        {
            if (!destroyed && isAsset && !allowAssets)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
            }
            else if (!destroyed)
            {
                MarkDestroyed();
            }
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            live.Remove(this);
        }

        private static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // An original that is neither a GameObject nor a Component, such as a ScriptableObject
            // asset, fails this cast with InvalidCastException, whereas Unity's Instantiate copies
            // such objects too.
            GameObject source = original as GameObject ?? ((Component)original).gameObjectValue;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyHierarchy(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map, 0);
                }
            }
            if (parent != null)
            {
                root.transform.SetParent(parent, false);
            }
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            foreach (object copy in map.Values)
            {
                if (copy is GameObject go)
                {
                    go.isAsset = false;
                }
            }
            root.Refresh();
            return (Object)map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            if (source.transform is RectTransform rect)
            {
                copy.AddComponent<RectTransform>().sizeDelta = rect.sizeDelta;
            }
            copy.transform.CopyLocal(source.transform);
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component cc = copy.AddComponent(c.GetType(), false);
                    if (c is Behaviour b)
                    {
                        ((Behaviour)cc).enabledSelf = b.enabledSelf;
                    }
                    map[c] = cc;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyHierarchy(child.gameObject, map).transform.Attach(copy.transform);
            }
            return copy;
        }

        internal static bool IsSerialized(FieldInfo f)
            => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !f.IsLiteral;

        private static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f))
                    {
                        f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            Type type = value?.GetType();
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                // Every UnityEvent field in the clone becomes a new, empty event of the same type,
                // whereas Unity's Instantiate keeps the event's persistent listeners set in the
                // inspector.
                case Events.UnityEventBase _:
                    return Activator.CreateInstance(type, true);
                case Array array:
                    Array copyArray = Array.CreateInstance(type.GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        copyArray.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                    }
                    return copyArray;
                case IList list when type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>):
                    IList copyList = (IList)Activator.CreateInstance(type);
                    foreach (object item in list)
                    {
                        copyList.Add(CopyValue(item, map, depth));
                    }
                    return copyList;
            }
            if (type.IsClass && depth < 8 && !(value is Delegate) && type.IsDefined(typeof(SerializableAttribute), false)
                && !(type.Namespace ?? "").StartsWith("System"))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            // Anything not matched above, such as a Dictionary or a HashSet field, is shared by
            // reference between original and clone, whereas Unity does not serialise dictionaries,
            // so its clone keeps whatever the new component's own initialiser set.
            return value;
        }
    }
}
