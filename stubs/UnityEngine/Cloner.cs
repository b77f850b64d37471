// Stand-in for Unity's Object.Instantiate copy (engine not included): a deep copy of a hierarchy with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			Component srcComponent = original as Component;
			if (!ReferenceEquals(srcComponent, null))
				srcRoot = srcComponent.gameObject;
			if (ReferenceEquals(srcRoot, null))
			{
				// A plain MemberwiseClone, so fields that hold lists or other objects stay shared
				// with the original, whereas Unity builds the copy from the asset's serialized
				// data.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy._destroyed = false;
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyObject(srcRoot, null, map, pairs);
			root.name = srcRoot.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs)
				CopyFields(p.Key, p.Value, map);
			if (!ReferenceEquals(parent, null))
				root.transform.SetParentSilently(parent);
			if (root.activeInHierarchy)
				Lifecycle.ActiveChanged(root, true);
			if (!ReferenceEquals(srcComponent, null))
				return (Object)map[srcComponent];
			return root;
		}

		private static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name, true);
			go._activeSelf = src._activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (!ReferenceEquals(parent, null))
			{
				t._parent = parent;
				parent._children.Add(t);
			}
			foreach (Component c in src._components)
			{
				if (c is Transform)
					continue;
				Component copy = go.CreateComponent(c.GetType());
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform._children)
				CopyObject(child._gameObject, t, map, pairs);
			return go;
		}

		private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			Behaviour sb = src as Behaviour;
			if (!ReferenceEquals(sb, null))
				((Behaviour)dst)._enabled = sb._enabled;
			Assembly engine = typeof(Object).Assembly;
			for (Type t = src.GetType(); t != null; t = t.BaseType)
			{
				if (t.Assembly == engine && (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)))
					break;
				// Copies every instance field, private ones included, along with dictionaries and
				// delegates. Unity's Instantiate copies only serialized fields, so there private
				// non-serialized fields and dictionaries keep their initial values, while here
				// they are carried over.
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsLiteral)
						continue;
					f.SetValue(dst, Map(f.GetValue(src), map));
				}
			}
		}

		internal static object Map(object value, Dictionary<object, object> map)
		{
			if (value == null)
				return null;
			object mapped;
			if (!(value is ValueType) && !(value is string) && map.TryGetValue(value, out mapped))
				return mapped;
			if (value is Object || value is string || value is ValueType || value is Type)
				return value;
			EventDelegate ed = value as EventDelegate;
			if (ed != null)
				return ed.CloneFor(map);
			Delegate d = value as Delegate;
			if (d != null)
				return MapDelegate(d, map);
			Type type = value.GetType();
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetConstructor(Type.EmptyTypes) != null)
			{
				IList list = value as IList;
				if (list != null)
				{
					IList copy = (IList)Activator.CreateInstance(type);
					foreach (object o in list)
						copy.Add(Map(o, map));
					return copy;
				}
				IDictionary dict = value as IDictionary;
				if (dict != null)
				{
					IDictionary copy = (IDictionary)Activator.CreateInstance(type);
					foreach (DictionaryEntry e in dict)
						copy[Map(e.Key, map)] = Map(e.Value, map);
					return copy;
				}
				// other collections (HashSet, Queue, Stack ...) are copied through their IEnumerable<T> constructor
				Type[] args = type.GetGenericArguments();
				if (args.Length == 1)
				{
					Type seq = typeof(IEnumerable<>).MakeGenericType(args[0]);
					if (seq.IsAssignableFrom(type) && type.GetConstructor(new[] { seq }) != null)
					{
						object copy = Activator.CreateInstance(type, value);
						if (type.GetGenericTypeDefinition() == typeof(Stack<>))
							copy = Activator.CreateInstance(type, copy);
						return copy;
					}
				}
			}
			return value;
		}

		internal static Delegate MapDelegate(Delegate d, Dictionary<object, object> map)
		{
			Delegate[] parts = d.GetInvocationList();
			Delegate result = null;
			foreach (Delegate part in parts)
			{
				Delegate p = part;
				object target;
				if (part.Target != null && map.TryGetValue(part.Target, out target))
					p = Delegate.CreateDelegate(part.GetType(), target, part.Method);
				result = Delegate.Combine(result, p);
			}
			return result;
		}
	}
}
