// Stand-in for the Unity engine's AndroidJavaObject: there is no Java here; Call(method, args) is
// handed to EngineHost.JavaPlugin (the Android plugin stand-in), or logged when none is set.
// Written from the game's callers, not from Unity's source.

namespace UnityEngine {
	public class AndroidJavaObject {
		readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) {
			if(EngineHost.JavaPlugin == null) {
				Debug.Log("AndroidJavaObject(" + className + ")." + methodName + ": no Java plugin, the call goes nowhere");
				return;
			}
			EngineHost.JavaPlugin(methodName, args);
		}
	}
}
