// Stand-in for the Unity engine (UnityEngine): Resources and the asset JSON reader (also used by UnityEditor.AssetDatabase).
//
// Resources.Load("<path>") reads Application.dataPath + "/Resources/<path>.json"; the asset is named after its file and
// is cached until Engine.Reset. The JSON names its C# class in "class" (full name, else simple name; nested as Outer+Inner):
//   asset:  { "class": "StatueSO", "someField": 3, "otherField": "R3" }
//           The other properties fill public fields, [SerializeField] fields and public settable properties
//           (Newtonsoft.Json converts values: enums by name, lists, nested classes, dictionaries). Unknown names are an error;
//           "name" would rename the asset.
//   prefab: { "class": "GameObject", "name": "Root", "active": true,
//             "components": [ { "class": "StaticLootTable", "field": 1 } ],
//             "children": [ { "name": "Panel", "active": false, "components": [ ... ], "children": [ ... ] } ] }
//           "active" defaults to true; the root's name to the file name, a child's to "GameObject".
//           A file whose class is a component is a one-component prefab.
//           A "Transform"/"RectTransform" entry fills the object's own transform (localPosition, localScale, sizeDelta...).
//           Loaded prefabs are inactive templates: no lifecycle messages until Instantiate.
//   A field of a UnityEngine.Object type (alone, in an array or a List):
//           "Some/Path"      -> Resources.Load of the field's type (a component type gives that component of the prefab);
//           "./" or "./A/B"  -> inside a prefab: its root or a descendant, as a GameObject, Transform or component;
//           { "class": "Sprite", "name": "Icon" } -> a new object made inline;  null -> null.
//           A reference that finds nothing is an error, as is a malformed file (InvalidDataException naming the file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>
        /// Only JSON files are read, so Load("Items/Sword") looks for Resources/Items/Sword.json
        /// directly under Application.dataPath, and any other folder named Resources is ignored,
        /// whereas Unity merges every Resources folder in the project.
        /// </summary>
        public static Object Load(string path, Type type)
            => AssetReader.As(AssetReader.LoadFile(Path.Combine(Application.dataPath, "Resources", path + ".json")), type);

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Application.dataPath, "Resources", path);
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories) : new string[0];
            Array.Sort(files, StringComparer.Ordinal);
            return files.Select(f => AssetReader.As(AssetReader.LoadFile(f), typeof(T)) as T).Where(o => o != null).ToArray();
        }

        /// <summary>
        /// Does nothing and returns nothing here, while Unity's version unloads assets that nothing
        /// references any more and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    internal static class AssetReader
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        private static readonly UnityContractResolver resolver = new UnityContractResolver();

        internal static void Clear() => cache.Clear();

        internal static Object As(Object asset, Type type)
            => asset == null || type.IsInstanceOfType(asset) ? asset
            : asset is GameObject go && (type.IsInterface || typeof(Component).IsAssignableFrom(type)) ? go.GetComponent(type) : null;

        internal static Object LoadFile(string file)
        {
            string full = Path.GetFullPath(file);
            if (cache.TryGetValue(full, out Object cached))
            {
                return cached;
            }
            if (!File.Exists(full))
            {
                return null;
            }
            try
            {
                return Read(JObject.Parse(File.ReadAllText(full)), Path.GetFileNameWithoutExtension(full), full);
            }
            catch (Exception e) when (!(e is InvalidDataException))
            {
                throw new InvalidDataException(full + ": " + e.Message, e);
            }
        }

        internal static Object Read(JObject data, string name, string cacheKey)
        {
            Type type = FindType((string)data["class"]);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                JObject node = type == typeof(GameObject) ? data : new JObject { ["components"] = new JArray(data) };
                List<(object, JObject)> pending = new List<(object, JObject)>();
                GameObject root = Build(node, name, pending);
                if (cacheKey != null)
                {
                    cache[cacheKey] = root;
                }
                JsonSerializer serializer = Serializer(root);
                foreach ((object target, JObject fields) in pending)
                {
                    Populate(serializer, target, fields);
                }
                return root;
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.isAsset = true;
            asset.name = name;
            if (cacheKey != null)
            {
                cache[cacheKey] = asset;
            }
            Populate(Serializer(null), asset, data);
            return asset;
        }

        private static GameObject Build(JObject node, string name, List<(object, JObject)> pending)
        {
            GameObject go = new GameObject((string)node["name"] ?? name, true);
            go.activeSelfValue = (bool?)node["active"] ?? true;
            List<Type> added = new List<Type>();
            foreach (JObject data in node["components"] ?? new JArray())
            {
                Type type = FindType((string)data["class"]);
                pending.Add((go.AddComponent(type, false), data));
                added.Add(type);
            }
            foreach (Type type in added)
            {
                go.AddRequired(type);
            }
            foreach (JObject child in node["children"] ?? new JArray())
            {
                Build(child, "GameObject", pending).transform.Attach(go.transform);
            }
            return go;
        }

        private static void Populate(JsonSerializer serializer, object target, JObject data)
        {
            JObject fields = (JObject)data.DeepClone();
            fields.Remove("class");
            using (JsonReader reader = fields.CreateReader())
            {
                serializer.Populate(reader, target);
            }
        }

        private static JsonSerializer Serializer(GameObject root)
        {
            JsonSerializer serializer = new JsonSerializer
            {
                ContractResolver = resolver,
                MissingMemberHandling = MissingMemberHandling.Error,
                ObjectCreationHandling = ObjectCreationHandling.Replace
            };
            serializer.Converters.Add(new ObjectReferenceConverter(root));
            return serializer;
        }

        internal static Type FindType(string name)
        {
            if (!types.TryGetValue(name ?? throw new InvalidDataException("missing \"class\""), out Type found))
            {
                found = SearchType(name);
                if (found == null)
                {
                    foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    {
                        try
                        {
                            Assembly.Load(AssemblyName.GetAssemblyName(dll));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    found = SearchType(name) ?? throw new InvalidDataException("unknown class " + name);
                }
                types[name] = found;
            }
            return found;
        }

        private static Type SearchType(string name)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && !a.GetName().Name.StartsWith("System") && !a.GetName().Name.StartsWith("Microsoft")).ToArray();
            return assemblies.Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null)
                ?? assemblies.SelectMany(Types).Where(t => t.FullName != null && t.FullName.EndsWith("." + name))
                    .OrderBy(t => typeof(Object).IsAssignableFrom(t) ? 0 : 1).FirstOrDefault();
        }

        private static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private sealed class ObjectReferenceConverter : JsonConverter
        {
            private readonly GameObject root;

            public ObjectReferenceConverter(GameObject root) => this.root = root;

            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.Load(reader);
                if (token.Type == JTokenType.Null)
                {
                    return null;
                }
                if (token is JObject inline)
                {
                    return Require(As(Read(inline, (string)inline["name"] ?? (string)inline["class"], null), objectType), objectType, inline.ToString());
                }
                string path = (string)token;
                if (!path.StartsWith("./"))
                {
                    return Require(Resources.Load(path, objectType), objectType, path);
                }
                if (root == null)
                {
                    throw new InvalidDataException("\"" + path + "\" outside a prefab");
                }
                Transform t = path == "./" ? root.transform : root.transform.Find(path.Substring(2));
                return Require(t == null ? null : As(t.gameObject, objectType), objectType, path);
            }

            private static Object Require(Object found, Type type, string reference)
            {
                return found ?? throw new InvalidDataException("no " + type.Name + " at " + reference);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }

        private sealed class UnityContractResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type objectType)
                => typeof(Object).IsAssignableFrom(objectType) ? CreateObjectContract(objectType) : base.CreateContract(objectType);

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (Object.IsSerialized(f) && !members.Exists(m => m.Name == f.Name))
                        {
                            members.Add(f);
                        }
                    }
                }
                foreach (PropertyInfo p in objectType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (p.CanWrite && p.SetMethod.IsPublic && p.GetIndexParameters().Length == 0 && !members.Exists(m => m.Name == p.Name))
                    {
                        members.Add(p);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.PropertyName = member.Name;
                property.Ignored = false;
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}

namespace UnityEditor
{
    public static class AssetDatabase
    {
        public static T LoadAssetAtPath<T>(string assetPath) where T : UnityEngine.Object
        {
            // Only paths under Assets are read here, while Unity also accepts paths under
            // Packages.
            if (assetPath == null || !assetPath.StartsWith("Assets") || assetPath.EndsWith(".meta"))
            {
                return null;
            }
            // The file at this path is parsed as this stub's JSON asset format whatever its
            // extension, so a path to a real texture or prefab file ends in InvalidDataException,
            // whereas Unity loads each asset type it imports.
            string file = UnityEngine.Application.dataPath + assetPath.Substring("Assets".Length);
            return (T)UnityEngine.AssetReader.As(UnityEngine.AssetReader.LoadFile(file), typeof(T));
        }
    }
}
