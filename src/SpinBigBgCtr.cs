/*
 * Forwards a release on the spin background to the spin control and ignores presses.
 */
using UnityEngine;

public class SpinBigBgCtr : MonoBehaviour
{
	public SpinBigCtr spinBigCtr;
	
	public void OnPress(bool state)
	{
		if(!state)
		{
			spinBigCtr.OnTouchUp();
		}
	}
}
