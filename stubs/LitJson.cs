// Replacement for LitJson's JsonMapper, handing on to Newtonsoft.Json. As LitJson does (it reflects
// Type.GetFields() and GetProperties()), public static fields are written and read too: the game
// saves its static state through instances such as `new hero()`. Lists and arrays are replaced on
// reading, not added to.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace LitJson
{
    public static class JsonMapper
    {
        class staticFieldsResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                IList<JsonProperty> list = base.CreateProperties(type, memberSerialization);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (f.IsLiteral || f.IsInitOnly) continue;
                    JsonProperty p = CreateProperty(f, memberSerialization);
                    p.Readable = true;
                    p.Writable = true;
                    p.ValueProvider = new ReflectionValueProvider(f);
                    list.Add(p);
                }
                return list;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new staticFieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, settings); }
        public static T ToObject<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
    }
}
