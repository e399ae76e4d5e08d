// Stand-in for the Unity engine (headless, no rendering): JsonUtility through System.Text.Json, over public and [SerializeField] fields only.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
		};

		// The engine serializes fields (base class first), never properties: public ones and [SerializeField] private ones.
		static void FieldsOnly(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object) return;
			info.Properties.Clear();
			var types = new List<Type>();
			for (Type t = info.Type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) types.Insert(0, t);
			foreach (Type t in types)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
					JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
					p.Get = f.GetValue;
					p.Set = f.SetValue;
					info.Properties.Add(p);
				}
		}

		public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}
}
