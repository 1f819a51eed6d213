// Stand-in for the Unity engine (UnityEngine): assets read from JSON files (Resources/<path>.json beside the
// program, or <asset>.json entries of a zip bundle) by Unity's serialization rules, and WWW downloads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!cache.TryGetValue(path, out var asset))
            {
                var file = Path.Combine(Root, path + ".json");
                if (!File.Exists(file)) return null;
                asset = Read(File.ReadAllText(file), path, systemTypeInstance, created => cache[path] = created);
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // Loads at once and marks the request done before returning, while Unity's LoadAsync
            // usually finishes on a later frame.
            var request = new ResourceRequest { asset = Load(path, typeof(T)) };
            request.SetDone();
            return request;
        }

        internal static void ResetCache() => cache.Clear();

        /// <summary>Makes an asset of the type from JSON whose keys are serialized field names.</summary>
        internal static Object Read(string json, string path, Type type, Action<Object> created = null)
        {
            // GameObjects and components are never built from JSON, so loading a prefab gives null
            // in this stub, unlike Unity, which loads prefabs from Resources.
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
            var asset = Blank(type, path.Substring(path.LastIndexOf('/') + 1));
            created?.Invoke(asset);
            Fill(asset, JObject.Parse(json));
            return asset;
        }

        static Object Blank(Type type, string name)
        {
            var asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        static void Fill(object target, JObject json)
        {
            foreach (var field in Serialization.SerializedFields(target.GetType()))
                if (json.TryGetValue(field.Name, out var token)) field.SetValue(target, Value(token, field.FieldType));
            Serialization.FillDefaults(target);
        }

        static object Value(JToken token, Type type)
        {
            if (token.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type)) return Reference((string)token, type);
            if (type.IsEnum) return token.Type == JTokenType.String ? Enum.Parse(type, (string)token) : Enum.ToObject(type, (long)token);
            if (type.IsPrimitive || type == typeof(string)) return token.ToObject(type);
            if (type.IsArray)
            {
                var items = token.Select(item => Value(item, type.GetElementType())).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in token) list.Add(Value(item, type.GetGenericArguments()[0]));
                return list;
            }
            var value = Serialization.CreateSerializable(type);
            Fill(value, (JObject)token);
            return value;
        }

        /// <summary>A name: another resource, else an object the host registered, else a blank placeholder (none for GameObjects).</summary>
        static Object Reference(string name, Type type)
        {
            var asset = Load(name, type) ?? Host.FindRegistered(name, type);
            if (asset != null || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return asset;
            return Blank(type, name);
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>A zip of &lt;asset&gt;.json entries.</summary>
    public class AssetBundle : Object
    {
        Dictionary<string, string> entries;

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest();
            try
            {
                using (var zip = ZipFile.OpenRead(path))
                    request.assetBundle = new AssetBundle
                    {
                        name = Path.GetFileName(path),
                        entries = zip.Entries.ToDictionary(e => e.FullName, e => new StreamReader(e.Open()).ReadToEnd())
                    };
            }
            catch (Exception) { }
            // Done before returning, while Unity's request completes later. If the zip cannot be
            // read, assetBundle stays null, as in Unity.
            request.SetDone();
            return request;
        }

        public T LoadAsset<T>(string name) where T : Object =>
            entries.TryGetValue(name + ".json", out var json) ? Resources.Read(json, name, typeof(T)) as T : null;

        /// <summary>
        /// The argument is ignored, so assets already loaded from the bundle are kept either way,
        /// while Unity destroys them when it is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) => entries.Clear();
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    /// <summary>Downloads file:// and http(s):// addresses for real, on a background task.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task download;

        public WWW(string url)
        {
            this.url = url;
            download = Task.Run(() => Download(url));
        }

        public string url { get; }
        public bool isDone => download.IsCompleted;
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public override bool keepWaiting => !isDone;

        async Task Download(string address)
        {
            try
            {
                var uri = new Uri(address);
                if (uri.IsFile)
                {
                    bytes = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                using (var response = await client.GetAsync(uri))
                {
                    if (response.IsSuccessStatusCode) bytes = await response.Content.ReadAsByteArrayAsync();
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public void Dispose() { }
    }
}
