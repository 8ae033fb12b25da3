// Stand-in for the Unity engine's Instantiate: a deep clone of a GameObject hierarchy with its
// components and their serialized fields, references inside the clone pointed at the clone.
// Internal. Written from the game's callers, not from Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Cloner {
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
			if((object)original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			Component sourceComponent = original as Component;
			if((object)sourceComponent != null)
				source = sourceComponent.gameObject;

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CreateTree(source, null, map);
			clone.name = source.name + "(Clone)";

			// Field values are copied once every object of the clone exists, so references can be remapped.
			foreach(KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map)) {
				Component from = pair.Key as Component;
				if(from == null)
					continue;
				Component to = (Component)pair.Value;
				if(from is MonoBehaviour)
					CopyFields(from, to, from.GetType(), map);
				else
					from.CopyTo(to);
			}
			foreach(KeyValuePair<Object, Object> pair in map) {
				GameObject go = pair.Value as GameObject;
				if(go != null)
					go.layer = ((GameObject)pair.Key).layer;
			}

			// The clone has no parent; it keeps the original's world pose unless one is given.
			clone.transform.position = position.HasValue ? position.Value : source.transform.position;
			clone.transform.rotation = rotation.HasValue ? rotation.Value : source.transform.rotation;

			// Awake runs on the clone (if it is active).
			if(clone.activeInHierarchy)
				World.Activated(clone);

			return (object)sourceComponent != null ? map[sourceComponent] : clone;
		}

		// New objects and components (their constructors run), nothing awake yet.
		static GameObject CreateTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			if(parent != null) {
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			foreach(Component c in source.components) {
				if(c is Transform || c.destroyed)
					continue;
				// The constructor runs; Awake waits until the whole clone is built.
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach(Transform child in source.transform.children.ToArray())
				CreateTree(child.owner, go.transform, map);
			return go;
		}

		// Unity serializes public instance fields (no script has [SerializeField] or [NonSerialized]).
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map) {
			for(Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(Flags)) {
					object value;
					if(!f.IsInitOnly && TryCopy(f.GetValue(from), map, out value))
						f.SetValue(to, value);
				}
		}

		// Values Unity would serialize: engine objects (remapped into the clone), primitives, strings,
		// enums, structs, arrays and lists of those, [Serializable] plain classes. Others are not copied.
		static bool TryCopy(object value, Dictionary<Object, Object> map, out object result) {
			result = value;
			if(value == null)
				return true;
			Object obj = value as Object;
			if((object)obj != null) {
				Object mapped;
				if(map.TryGetValue(obj, out mapped))
					result = mapped;
				return true;
			}
			Type vt = value.GetType();
			if(value is string || vt.IsValueType)
				return true;
			if(vt.IsArray) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance(vt.GetElementType(), source.Length);
				for(int i = 0; i < source.Length; i++) {
					object element;
					if(TryCopy(source.GetValue(i), map, out element))
						copy.SetValue(element, i);
				}
				result = copy;
				return true;
			}
			if(vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>)) {
				IList source = (IList)value;
				IList copy = (IList)Activator.CreateInstance(vt);
				foreach(object item in source) {
					object element;
					copy.Add(TryCopy(item, map, out element) ? element : null);
				}
				result = copy;
				return true;
			}
			if(vt.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(vt)) {
				object copy = Activator.CreateInstance(vt, true);
				CopyFields(value, copy, vt, map);
				result = copy;
				return true;
			}
			return false;
		}
	}
}
