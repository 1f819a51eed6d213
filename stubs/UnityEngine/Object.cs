// Stand-in for the Unity engine (UnityEngine): object identity, lifetime and instantiation.
using System;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Host.Clone(original, parent);

        public static Object Instantiate(Object original) => Host.Clone(original, null);

        public static Object Instantiate(Object original, Transform parent) => Host.Clone(original, parent);

        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target) => Host.KeepOnLoad(target);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => Host.FindObjectOfType(type);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            // A type not derived from ScriptableObject makes this cast throw here; Unity returns
            // null instead.
            var asset = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.FillDefaults(asset);
            return asset;
        }
    }
}
