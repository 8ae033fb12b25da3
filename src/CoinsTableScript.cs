/*
 * Holds a static table of nine coin purchase amounts, indexed zero to eight.
 */
using UnityEngine;

public class CoinsTableScript : MonoBehaviour
{
	
	public const int CoinPurchasesCount = 9;
	public static int[] CoinPurchases = new int[]
	{
		500,
		2500,
		4000,
		
		100000,
		300000,
		750000,
		
		1750000,
		5000000,
		10000000	
	};
	
	public TextMesh[] labels;
	
	void Start () 
	{
	}
}
