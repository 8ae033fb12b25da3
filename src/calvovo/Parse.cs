namespace calvovo
{
	public class Parse
	{
		/// <summary>
		/// Text that is not a whole number gives fallback.
		/// </summary>
		public static int Int(string input, int fallback)
		{
			int value;

			if (int.TryParse(input, out value))
				return value;

			return fallback;
		}

		/// <summary>
		/// Reads "{a,b,...}" as Serialize.IntArray writes it into exactly count values; missing or
		/// damaged entries give 0.
		/// </summary>
		public static int[] IntArray(string input, int count)
		{
			int[] r = new int[count];
			string[] parts = Serialize.GetParts(input, ',');

			for (int i = 0; i < count && i < parts.Length; i++)
				r[i] = Int(parts[i], 0);

			return r;
		}
	}
}
