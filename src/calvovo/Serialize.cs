/*
 * Converts arrays to and from brace-wrapped delimited strings and splits name:value text.
 */
using UnityEngine;

namespace calvovo
{
    public class Serialize
    {
        #region Named values

        public static string GetValue (string input)
        {
            // Returns the text after the first ':'; without one IndexOf gives -1, so the whole
            // input comes back: "hp:12" gives "12".
            return input.Substring(input.IndexOf(':')+1);
        }

        public static string GetName (string input)
        {
            // Max turns a missing colon's -1 into 0, giving an empty name.
            return input.Substring(0, System.Math.Max(0, input.IndexOf(':')));
        }

        public static string[] GetParts (string input, char separator = ';')
        {
            // Null or one-character input yields one empty part, not an empty array.
            if (input == null || input.Length < 2)
                return new string[]{string.Empty};

            // A leading '{' is dropped, and the closing '}' only if present: "{a;b}" gives
            // ["a","b"].
            int start = input[0] == '{' ? 1 : 0;

            if (start == 1)
            {
                if (input[input.Length-1] == '}')
                    return input.Substring(1, input.Length-2).Split(separator); 
                else
                    return input.Substring(1).Split(separator);
            }
            else
                return input.Split(separator);
        }

        public static string IntArray (int[] array)
        {
            string r = "{";

            foreach (int v in array)
                r += v+",";

            // TrimEnd drops the last comma, and an empty array gives "{}"; the output uses ',', so
            // GetParts must be given ',' to read it.
            return r.TrimEnd(',')+"}";
        }
        
        public static string IntArray (int[,] array)
        {
            string r = "{";
            
            // A 2D array is walked row by row and its dimensions are not written.
            foreach (int v in array)
                r += v+",";
            
            return r.TrimEnd(',')+"}";
        }
      
		public static string BoolArray (bool[] array)
		{
			string r = "{";

            foreach (bool v in array)
				r += (v ? '1' : '0')+",";

			return r.TrimEnd(',')+'}';
		}
            
        public static string StringArray (string[] array)
        {
            if (array == null || array.Length < 1)
                return "{}";
            
            string r = "{"+array[0];
            
            for (int i = 1; i < array.Length; i++)
                r += ";"+array[i];
            
            r += "}";
            
            return r;
        }
        #endregion
    }
}
