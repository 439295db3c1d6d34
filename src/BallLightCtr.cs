using UnityEngine;

/// <summary>
/// Ring under a ball the current player may aim at; PoolCtr places it at the ball's BottomPot.
/// </summary>
public class BallLightCtr : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActiveRecursively(true);
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }
}
