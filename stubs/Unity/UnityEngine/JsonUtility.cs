// Stand-in for UnityEngine.JsonUtility: serializes public and [SerializeField] fields (never
// properties), as Unity does; missing fields keep their defaults.
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// Nested field types are serialized here with or without [Serializable], whereas Unity's
        /// JsonUtility skips fields whose type lacks that attribute.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            foreach (JsonPropertyInfo p in info.Properties.Where(p => !(p.AttributeProvider is FieldInfo)).ToList())
                info.Properties.Remove(p);
            foreach (FieldInfo f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (!f.IsDefined(typeof(SerializeField), true))
                    continue;
                JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = f.GetValue;
                p.Set = f.SetValue;
                info.Properties.Add(p);
            }
        }

        public static string ToJson(object obj) { return obj == null ? string.Empty : JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            return string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, options);
        }
    }
}
