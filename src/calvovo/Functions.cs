/*
 * Formats an integer with dots between three-digit groups: for 1234567 the loop builds .567, then
 * .234.567, and the last group gives 1.234.567.
 */
namespace calvovo
{
	public class Functions
	{
		// convert int value to score string
		// 1000 -> 1.000
		public static string ValueToScore (int intValue)
		{
			string result = string.Empty;
			int group = intValue%1000;
			
			intValue /= 1000;
			
			while (intValue > 0)
			{
				result = "."+group.ToString("D3")+result;
				group = intValue%1000;
				
				intValue /= 1000;
			}
			
			result = group.ToString()+result;
			
			return result;
		}
	}
}
