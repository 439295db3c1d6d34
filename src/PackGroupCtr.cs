using UnityEngine;

public class PackGroupCtr : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows or hides the whole pack group, including all children.
	/// </summary>
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
}
