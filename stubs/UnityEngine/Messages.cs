// Stand-in for the Unity engine's message dispatch: methods found by name on the script's class
// and its base classes, private ones too. Internal. Written from the game's callers, not from Unity's source.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Messages {
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// The methods of that name, most derived class first, up to (not including) MonoBehaviour.
		static MethodInfo[] Find(Type type, string name) {
			Dictionary<string, MethodInfo[]> byName;
			if(!cache.TryGetValue(type, out byName))
				cache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if(byName.TryGetValue(name, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for(Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach(MethodInfo m in t.GetMethods(Flags))
					if(m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
						list.Add(m);
			found = list.ToArray();
			byName[name] = found;
			return found;
		}

		// An engine message (Awake, Start, Update...): the parameterless method, if any.
		internal static void Call(Component c, string name) {
			foreach(MethodInfo m in Find(c.GetType(), name))
				if(m.GetParameters().Length == 0) {
					Invoke(m, c, null);
					return;
				}
		}

		// With an argument, the one-parameter overload that takes it (else the parameterless one);
		// without, the parameterless overload (else a one-parameter one, given its default value).
		internal static bool Send(Component c, string name, bool hasArg, object arg) {
			MethodInfo none = null, one = null, anyOne = null;
			foreach(MethodInfo m in Find(c.GetType(), name)) {
				ParameterInfo[] ps = m.GetParameters();
				if(ps.Length == 0) {
					if(none == null)
						none = m;
				}
				else {
					if(anyOne == null)
						anyOne = m;
					Type pt = ps[0].ParameterType;
					if(one == null && (arg == null ? !pt.IsValueType : pt.IsInstanceOfType(arg)))
						one = m;
				}
			}
			if(hasArg && one != null)
				Invoke(one, c, new object[] { arg });
			else if(none != null)
				Invoke(none, c, null);
			else if(anyOne != null) {
				Type pt = anyOne.GetParameters()[0].ParameterType;
				object value = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				if(hasArg)
					value = Convert(arg, pt);
				Invoke(anyOne, c, new object[] { value });
			}
			else
				return false;
			return true;
		}

		// An enum or number given for another number or enum type (else as it is: the call then fails and is logged).
		static object Convert(object arg, Type pt) {
			try {
				if(arg != null && pt.IsEnum)
					return Enum.ToObject(pt, System.Convert.ToInt64(arg));
				if(arg != null && pt.IsPrimitive)
					return System.Convert.ChangeType(arg, pt);
			}
			catch(Exception) {
			}
			return arg;
		}

		internal static bool SendTo(GameObject go, string name, bool hasArg, object arg, bool requireReceiver) {
			if(go.destroyed || !go.activeInHierarchy)
				return false;
			bool received = false;
			foreach(Component c in go.components.ToArray())
				if(c is MonoBehaviour && !c.destroyed)
					received |= Send(c, name, hasArg, arg);
			if(!received && requireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return received;
		}

		// An exception in a script callback is logged and the frame goes on.
		internal static void Invoke(MethodInfo m, object target, object[] args) {
			try {
				m.Invoke(target, args);
			}
			catch(TargetInvocationException e) {
				LogException(e.InnerException ?? e, target, m.Name);
			}
			catch(ArgumentException e) {
				LogException(e, target, m.Name);
			}
		}

		internal static void LogException(Exception e, object target, string where) {
			Console.Error.WriteLine("Exception in " + target.GetType().Name + "." + where + ": " + e);
		}
	}
}
