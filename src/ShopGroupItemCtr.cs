using UnityEngine;

/// <summary>
/// Empty placeholder behaviour for the item part of the shop.
/// </summary>
public class ShopGroupItemCtr : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
