using UnityEngine;

/// <summary>
/// Hands calls to the game's Java plugin; the plugin answers with a one-string message to a named
/// GameObject.
/// </summary>
public class anAndroidBridge : aRoot<anAndroidBridge>
{
	private const string pluginClass = "com.calvovo.plugin.Bridge";
	private AndroidJavaObject plugin;

	public void Call(string method, params object[] args)
	{
		if (plugin == null)
			plugin = new AndroidJavaObject(pluginClass);

		plugin.Call(method, args);
	}
}
