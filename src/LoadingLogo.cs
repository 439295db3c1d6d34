using UnityEngine;

/// <summary>
/// Plays the logo animation once when the logo scene starts.
/// </summary>
public class LoadingLogo : MonoBehaviour {
	public Animation pAnimation;
	// Use this for initialization
	void Start () {
		UnityEngine.Debug.Log(" start ... loging logo");
		pAnimation.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
