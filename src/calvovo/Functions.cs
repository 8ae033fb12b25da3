namespace calvovo
{
	public class Functions
	{
		// convert int value to score string
		// 1000 -> 1.000
		public static string ValueToScore (int intValue)
		{
			string temp = string.Empty;
			int temp1 = intValue%1000;
			
			intValue /= 1000;
			
			while (intValue > 0)
			{
				temp = "."+temp1.ToString("D3")+temp;
				temp1 = intValue%1000;
				
				intValue /= 1000;
			}
			
			temp = temp1.ToString()+temp;
			
			return temp;
		}
	}
}
