namespace calvovo
{
	public class Tool
	{
		public static void Log(string message)
		{
			calvovo.Log.Message(message);
		}

		public static void LogWarning(string message)
		{
			calvovo.Log.Warning(message);
		}

		/// <summary>
		/// XOR of the UTF-8 bytes with the key's bytes, written as lower-case hex so that it travels
		/// as a plain form field; Decrypt with the same key undoes it.
		/// </summary>
		public static string Encrypt(string value, string key)
		{
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(value);
			byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
			System.Text.StringBuilder r = new System.Text.StringBuilder();

			for (int i = 0; i < bytes.Length; i++)
				r.Append((bytes[i] ^ keyBytes[i % keyBytes.Length]).ToString("x2"));

			return r.ToString();
		}

		public static string Decrypt(string text, string key)
		{
			byte[] bytes = new byte[text.Length / 2];
			byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);

			for (int i = 0; i < bytes.Length; i++)
				bytes[i] = (byte)(System.Convert.ToByte(text.Substring(i * 2, 2), 16) ^ keyBytes[i % keyBytes.Length]);

			return System.Text.Encoding.UTF8.GetString(bytes);
		}

		/// <summary>
		/// The native alert; an empty button text means no such button. The pressed button comes
		/// back to AppController.DidCloseAlert.
		/// </summary>
		public static void ShowAlert(string title, string message, string button1, string button2)
		{
			anAndroidBridge.main.Call("ShowAlert", title, message, button1, button2);
		}
	}
}
