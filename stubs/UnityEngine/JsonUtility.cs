// Stand-in for the engine's JsonUtility, handed on to Newtonsoft.Json with the engine's rules:
// public and [SerializeField] fields of the object and its base classes, no properties, enums as
// numbers, the object's runtime type on ToJson, and objects made without running a constructor
// that takes parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        };

        public static string ToJson(object _object)
        {
            return ToJson(_object, false);
        }

        public static string ToJson(object _object, bool _prettyPrint)
        {
            if (_object == null)
            {
                return string.Empty;
            }
            return JsonConvert.SerializeObject(_object, _object.GetType(), _prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string _json)
        {
            return (T)FromJson(_json, typeof(T));
        }

        public static object FromJson(string _json, Type _type)
        {
            return JsonConvert.DeserializeObject(_json, _type, settings);
        }

        private class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type _objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                Stack<Type> types = new Stack<Type>();
                for (Type type = _objectType; type != null && type != typeof(object); type = type.BaseType)
                {
                    types.Push(type);
                }
                foreach (Type type in types)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Any public or [SerializeField] instance field is taken whatever its
                        // type, unlike Unity, which leaves out fields whose custom class lacks
                        // [Serializable] and does not write dictionaries.
                        bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                        if (serialized && !field.IsInitOnly && !field.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        {
                            members.Add(field);
                        }
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo _member, MemberSerialization _memberSerialization)
            {
                JsonProperty property = base.CreateProperty(_member, _memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type _objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(_objectType);
                if (_objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                {
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(_objectType);
                }
                return contract;
            }
        }
    }
}
