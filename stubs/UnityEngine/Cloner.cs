// Not a Unity API: the stand-in's serializer. Like Unity's, it sees public fields and those marked
// SerializeField whose type it can save; Fill gives such a List, array, string or [Serializable]
// field that is null an empty value, and Instantiate copies an object's hierarchy through those
// fields, pointing references inside the copy at the copy's own objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		static bool Serializable(Type type, bool element)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
			{
				return true;
			}
			if (type.IsArray)
			{
				return !element && type.GetArrayRank() == 1 && Serializable(type.GetElementType(), true);
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return !element && Serializable(type.GetGenericArguments()[0], true);
			}
			if (typeof(Delegate).IsAssignableFrom(type) || type.IsGenericType || (type.Namespace ?? "").StartsWith("System"))
			{
				return false;
			}
			return type.IsDefined(typeof(SerializableAttribute), false);
		}

		static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> fields;
			if (!fieldCache.TryGetValue(type, out fields))
			{
				fields = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
							&& Serializable(field.FieldType, false))
						{
							fields.Add(field);
						}
					}
				}
				fieldCache[type] = fields;
			}
			return fields;
		}

		internal static void Fill(object target)
		{
			FillValue(target, target.GetType(), 0);
		}

		internal static object FillValue(object value, Type type, int depth)
		{
			if (type == typeof(string))
			{
				return value ?? "";
			}
			if (depth > 7 || type.IsPrimitive || type.IsEnum || (typeof(Object).IsAssignableFrom(type) && depth > 0))
			{
				return value;
			}
			if (type.IsArray)
			{
				Array array = (Array)value ?? Array.CreateInstance(type.GetElementType(), 0);
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(FillValue(array.GetValue(i), type.GetElementType(), depth + 1), i);
				}
				return array;
			}
			if (typeof(IList).IsAssignableFrom(type))
			{
				IList list = (IList)(value ?? Activator.CreateInstance(type));
				for (int i = 0; i < list.Count; i++)
				{
					list[i] = FillValue(list[i], type.GetGenericArguments()[0], depth + 1);
				}
				return list;
			}
			value = value ?? Activator.CreateInstance(type, true);
			foreach (FieldInfo field in Fields(type))
			{
				field.SetValue(value, FillValue(field.GetValue(value), field.FieldType, depth + 1));
			}
			return value;
		}

		static object Copy(object value, Type type, Dictionary<Object, Object> map)
		{
			if (value == null || type.IsPrimitive || type.IsEnum || type == typeof(string))
			{
				return value;
			}
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array array = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(Copy(source.GetValue(i), type.GetElementType(), map), i);
				}
				return array;
			}
			if (value is IList)
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					list.Add(Copy(item, type.GetGenericArguments()[0], map));
				}
				return list;
			}
			object copy = Activator.CreateInstance(type, true);
			CopyFields(value, copy, map);
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo field in Fields(source.GetType()))
			{
				field.SetValue(target, Copy(field.GetValue(source), field.FieldType, map));
			}
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform.GetType());
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
			{
				copy.transform.SetParent(parent, false);
			}
			foreach (Component component in source.components)
			{
				if (!(component is Transform))
				{
					map[component] = copy.Attach(component.GetType());
				}
			}
			foreach (Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, map);
					Fill(pair.Value);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Register(copy);
			if (copy.activeSelf)
			{
				Engine.Activate(copy);
			}
			return (T)map[original];
		}
	}
}
