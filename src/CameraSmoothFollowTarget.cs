/*
 * Holds drag and fling input state for a camera. OnFling clamps each axis to plus or minus 500 and
 * starts the fling, while OnTouchDown cancels it.
 */
using UnityEngine;
using DG.Tweening;


public class CameraSmoothFollowTarget : MonoBehaviour
{
    [System.NonSerialized]
    public bool isOnDrageScreen = false;
    [System.NonSerialized]
    public bool isStartFling;
    private float maxVelocity = 500;
    [System.NonSerialized]
    public Vector2 flingVector2 = new Vector2();
    [System.NonSerialized]
    public Vector2 dragDelta = Vector2.zero;

     
    public void OnFling(float velocityX, float velocityY)
    {
        isStartFling = true;
        velocityX = Mathf.Clamp(velocityX, -maxVelocity, maxVelocity);
        velocityY = Mathf.Clamp(velocityY, -maxVelocity, maxVelocity);
        flingVector2.Set(velocityX, velocityY);
    }

    public void OnTouchDown()
    {
        // A new touch stops any fling in progress; the stored vector is left as is.
        isStartFling = false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

  
}
