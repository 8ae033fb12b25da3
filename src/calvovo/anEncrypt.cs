/*
 * Encrypt.Index hides an index in a long and Decrypt.Index recovers it. Both round 1.5 × maxIndex
 * up to a multiple of 64 and derive k from a random seed kept in the low six bits. The Id methods
 * return 0, and Log forwards to Unity's Debug.
 */
using UnityEngine;

namespace calvovo
{
	public class Encrypt
	{
		public static int key = 8192;

		public static long Index(int index, int maxIndex)
		{
			maxIndex += maxIndex / 2;
			int remainder = maxIndex % 64;
			
			if(remainder != 0)
				maxIndex += (64 - remainder);

			int seed;

			if(index + index / 2 > maxIndex / 8)
				seed = new System.Random().Next(1 + (index + index / 2 - maxIndex / 8) / (maxIndex / 32), 29);
			else
				seed = new System.Random().Next(1, 29);
			
			long k = maxIndex / 8 + maxIndex / 32 * (seed);
			long n = k * k / 2 + (index % 2 == 0 ? -1 : 1) * (long)index * index;

			// maxIndex 100 becomes 192; seed 1 gives k 30, index 3 gives n 450 + 9 = 459 and a
			// result of 29379, which Decrypt turns back into seed 1, n 9 and index 3.
			return (n * 64) + seed * 2 + 1;
		}
		
		public static long Id(long id)
		{
			return 0;
		}
	}
	
	public class Decrypt
	{
		public static int Index(long index, int maxIndex)
		{
			maxIndex += maxIndex / 2;
			int remainder = maxIndex % 64;
			
			if(remainder != 0)
				maxIndex += 64 - remainder;
			
			int seed = (int)(index % 64 - 1) / 2;
			long k = maxIndex / 8 + maxIndex / 32 * (seed);
			long n = index / 64 - k * k / 2;
			
			return (int)System.Math.Sqrt((n > 0 ? 1 : -1) * n);
		}
		
		public static long Id(long id)
		{
			return 0;
		}
	}
	
	public class Log
	{
		public static void Message(string message)
		{
			Debug.Log(message);
		}

		public static void Warning(string message)
		{
			Debug.LogWarning(message);
		}

		public static void Error(string message)
		{
			Debug.LogError(message);
		}
	}
}
