/*
 * Simpler third-person follow camera. Each LateUpdate places it distance behind the target along
 * an eased yaw and height above it, then aims at the target plus adjustPosition. There is no drag,
 * fling or obstacle handling, and the position is set directly rather than eased.
 */
using UnityEngine;

public class CameraSmoothFollow_Test : MonoBehaviour
{
    private float rotationAngle;

    public Transform target;
    public Transform targetCenter;
  


    public float distance = 10.0f;
    public float height = 5.0f;
    public float preferDistance = 10.0f;
    public float preferHeight = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 5.0f;

    public Vector3 adjustPosition;


    /// <summary>
    /// Pivot is always the target itself; targetCenter plays no part in it.
    /// </summary>
    private Vector3 targetPosition
    {
        get
        {

            return target.position;

        }
    }

   


    Vector3 target2Cam;
    Vector3 targetFoot2Cam;
    Vector3 interactPotOnFootPlane;
    Vector3 goodPosition;


 


    void Start()
    {
        Init();
    }
  
    /// <summary>
    /// Does nothing until a target is assigned.
    /// </summary>
    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        Follow();

    }


  

    private void Follow ()
    {
        ComputerPosition(target.eulerAngles.y);
        LookAtTarget();
    }


    private void CheckTargetToTheCameraDir()
    {
        rotationAngle = MathUtil.AngleAroundAxis(target.transform.forward, transform.forward, Vector3.up);
    }

    private void RotateTargetToCameraDir()
    {
        float deltaTime = Mathf.Clamp(Time.deltaTime, 0, 0.05f);
        // Turns the target in place about its up axis by 0.3 of the stored angle times frame time,
        // with frame time capped at 0.05.
        target.transform.RotateAroundLocal(Vector3.up,rotationAngle * 0.3f * deltaTime);
    }


    public void SetInitCameraDir()
    {
        ComputerPosition_Imeditately(target.eulerAngles.y);
        LookAtTarget();
    }

    private void FollowTargetByTargetDir()
    {
        ComputerPosition(target.eulerAngles.y);
    }

    private void FollowTargetByCurDir()
    {
        ComputerPosition(transform.eulerAngles.y);
    }

    private void Init()
    {
    }

    private Vector3 TargetFootPostion
    {
        get
        {
            Vector3 footPosition = targetPosition;
            return footPosition;
        }
    }


    private Vector3 Target2Cam
    {
        get
        {
            // Getter also stores the unnormalized offset into target2Cam.
            return target2Cam = transform.position - targetPosition;
        }
    }

    private void SetTargetCamDir()
    {
        target2Cam = transform.position - targetPosition;
        target2Cam.Normalize();
        targetFoot2Cam = transform.position - TargetFootPostion;
        targetFoot2Cam.Normalize();
    }



  

  


    private void LookAtTarget()
    {
       
        // adjustPosition offsets the aim point, e.g. (0, 1, 0) aims one unit above the target's
        // origin.
        transform.LookAt( targetPosition + adjustPosition);
       
    }

   

    /// <summary>
    /// Only yaw is eased. Height snaps to target.y + height and the position jumps straight to the
    /// orbit point, so the camera holds the exact distance every frame.
    /// </summary>
    private void ComputerPosition(float eulerAngleY)
    {
        float wantedRotationAngle = eulerAngleY;
        float wantedHeight = targetPosition.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;


        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = wantedHeight;

      

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        transform.position = targetPosition;
        transform.position -= currentRotation * Vector3.forward * distance;
        Vector3 nowPos = transform.position;
        nowPos.y = currentHeight;
        transform.position = nowPos;
     
    }

    /// <summary>
    /// Same as ComputerPosition with the yaw snapped as well.
    /// </summary>
    private void ComputerPosition_Imeditately(float eulerAngleY)
    {
        float wantedRotationAngle = eulerAngleY;
        float wantedHeight = targetPosition.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        currentRotationAngle =  wantedRotationAngle;
        currentHeight = wantedHeight;

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = targetPosition;
        transform.position -= currentRotation * Vector3.forward * distance;
        Vector3 nowPos = transform.position;
        nowPos.y = currentHeight;
        transform.position = nowPos;
     
    }
   

   


    /// <summary>
    /// Keeps the camera's own heading, so only position and aim track the target.
    /// </summary>
    private void FollowBullPlayer()
    {
        FollowTargetByCurDir();
        LookAtTarget();
   
    }


 
}
