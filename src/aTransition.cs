using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs a set of aTween items each frame and removes itself once none remain.
/// </summary>
public class aTransition : MonoBehaviour
{
	protected List <aTween> list = new List <aTween>();
	
	public int itemCount
	{
		get { return list.Count; }
	}
	
	private void Update()
	{
		// Walks backwards so RemoveAt does not skip the next item.
		for(int i=list.Count-1; i>=0; i--)
		{
			list [i].Update();
			
			if(list[i].Finished && list[i].RemoveOnFinish)
			{
				list.RemoveAt(i);

			}
		}
		
		// With an empty list the component destroys itself, so an Add made before any Update is
		// needed to keep it alive.
		if(list.Count == 0)
		{
			Object.Destroy(this);
		}
	}
	
	/// <summary>
	/// Returns -1 for null, 0 when added; duplicates are allowed.
	/// </summary>
	public int Add(aTween item)
	{
		if(item == null)
			return -1;
			
		list.Add(item);
		
		return 0;
	}
	
	/// <summary>
	/// Returns -1 for null, 1 when the item is absent, 0 when removed.
	/// </summary>
	public int Remove(aTween item)
	{
		if(item == null)
			return -1;
		
		int index = list.IndexOf(item);
		
		if(index < 0)
			return 1;
		
		list.RemoveAt(index);
		
		return 0;
	}
}
