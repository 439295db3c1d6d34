using UnityEngine;

/// <summary>
/// Empty placeholder behaviour for the cue part of the shop.
/// </summary>
public class ShopGroupCueCtr : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
