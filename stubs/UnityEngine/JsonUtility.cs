// Stand-in for the Unity engine.
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    // Public fields only, as Unity's serializer; enums as numbers.
    public static class JsonUtility
    {
        /// <summary>
        /// Only public fields are written and read, so private [SerializeField] fields, which
        /// Unity's JsonUtility includes, are skipped.
        /// </summary>
        private static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { DropProperties } }
        };

        public static string ToJson(object obj)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), sOptions);
        }

        public static T FromJson<T>(string json)
        {
            T obj = JsonSerializer.Deserialize<T>(json, sOptions);
            FillMissing(obj, 0);
            return obj;
        }

        // Unity's serializer leaves no array field null, in nested classes too.
        private static void FillMissing(object obj, int depth)
        {
            if (obj == null || depth > 10)
            {
                return;
            }
            foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                System.Type type = field.FieldType;
                if (type.IsArray && field.GetValue(obj) == null)
                {
                    field.SetValue(obj, System.Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsClass && type.IsDefined(typeof(System.SerializableAttribute), false) && !type.IsArray && type != typeof(string))
                {
                    // A nested [Serializable] object missing from the JSON stays null here, though
                    // Unity's serializer fills such a field with a new instance.
                    FillMissing(field.GetValue(obj), depth + 1);
                }
            }
        }

        private static void DropProperties(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if (info.Properties[i].AttributeProvider is PropertyInfo)
                {
                    info.Properties.RemoveAt(i);
                }
            }
        }
    }
}
