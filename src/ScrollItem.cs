/*
 * Base item with an id and empty Init and _Reset hooks for subclasses to override.
 */
using UnityEngine;

public class ScrollItem : MonoBehaviour {

	public int id;
	public virtual void Init()
	{
		
	}

	public virtual void _Reset()
	{
		
	}


}
