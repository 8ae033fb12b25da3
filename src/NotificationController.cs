/*
 * Both methods have empty bodies, so calling either does nothing.
 */
using UnityEngine;
using System.Security.Cryptography;

public class NotificationController : MonoBehaviour
{
	static void AddLocalNotification( int index ) 
	{
		
	}

	public static void Refresh() 
	{
	}
}
