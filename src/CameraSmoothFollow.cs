/*
 * Drives a third-person orbit camera from LateUpdate. Each frame it recomputes the preferred orbit
 * radius, then takes one of two paths. Following the player, it trails at the stored height and
 * horizontal distance along its own heading, applies drag or fling orbiting, and turns the player
 * toward the camera. Otherwise it trails another object along that object's yaw or its own.
 * Orbiting writes the new offset back into height and distance through SetToGoodPosition, so the
 * follow step keeps it in later frames. Raycasts against the layer masked in Init can move the
 * camera in front of obstacles.
 */
using UnityEngine;
using DG.Tweening;


public class CameraSmoothFollow : MonoBehaviour
{
    /// <summary>
    /// Angle from the target's forward to the camera's forward about world up.
    /// CheckTargetToTheCameraDir stores it and RotateTargetToCameraDir consumes it in the same
    /// frame.
    /// </summary>
    private float rotationAngle;

    public Transform target;
    public Transform targetCenter;
    /// <summary>
    /// Read only when not following the player: true trails along the target's yaw, false keeps the
    /// camera's own yaw.
    /// </summary>
    private bool isFollowTargetByTargetDir;
    /// <summary>
    /// Chooses both the pivot used by targetPosition and the branch taken in UpdateByBPC.
    /// </summary>
    private bool isFollowPlayer = true;

    /// <summary>
    /// Straight-line orbit radius derived from preferHeight and preferDistance; with the defaults
    /// it is sqrt(5*5 + 10*10), about 11.18.
    /// </summary>
    private float viewRaduis;
    /// <summary>
    /// Live horizontal distance and height above the pivot used by ComputerPosition;
    /// SetToGoodPosition and SetToHitPosition overwrite them from where the camera actually ends
    /// up.
    /// </summary>
    public float distance = 10.0f;
    public float height = 5.0f;
    public float preferDistance = 10.0f;
    public float preferHeight = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 5.0f;

    public Vector3 adjustPosition;


    // adjust positon
    private float footY;
    /// <summary>
    /// One ray object is reused by every raycast here, so origin and direction must be set before
    /// each cast.
    /// </summary>
    private Ray ray = new Ray(Vector3.zero, Vector3.zero);
    private RaycastHit hit;
    private int lay_ForAdjustPot;

    /// <summary>
    /// Pivot for orbiting and look-at. When following another object it is target.position; when
    /// following the player it prefers targetCenter and falls back to target when that is null.
    /// </summary>
    private Vector3 targetPosition
    {
        get
        {
            if (!isFollowPlayer)
            {
                return target.position;
            }

            if (targetCenter != null )
            {
                return targetCenter.position;
            }
            return target.position;

        }
    }

    /// <summary>
    /// Takes effect on the next LateUpdate.
    /// </summary>
    public void SetFollowTarget(Transform target,bool isFollowPlayer,bool isFollowTargetByTargetDir)
    {
        this.isFollowPlayer = isFollowPlayer;
        this.target = target;
        this.isFollowTargetByTargetDir = isFollowTargetByTargetDir;
    }

    public void SetTargetCenter(Transform tf)
    {
        this.targetCenter = tf;
    }

    Vector3 target2Cam;
    Vector3 targetFoot2Cam;
    Vector3 interactPotOnFootPlane;
    Vector3 goodPosition;
    /// <summary>
    /// Set while the camera sits at an obstacle hit, so AdjustPosition restores goodPosition once
    /// when the obstruction clears rather than every frame.
    /// </summary>
    private bool isAdjust = false;

    // look at
    Vector3 lastLookAtPot;
    Vector3 curLookAtPot;


    /// <summary>
    /// Radius and raycast mask are ready before the first LateUpdate.
    /// </summary>
    void Start()
    {
        ComputeViewRaduis();
        Init();
    }


    /// <summary>
    /// Drag input written by another component and applied each frame while isOnDrageScreen is
    /// true.
    /// </summary>
    [System.NonSerialized]
    public Vector2 dragDelta = Vector2.zero;

    public bool isFollow = false;
    public bool isLookAtTarget = false;

    private Quaternion oldQuaternion;
    private Vector3 oldPot;

    [System.NonSerialized]
    public bool isOnDrageScreen = false;
    [System.NonSerialized]
    public bool isStartFling;
    private  float maxVelocity = 500;
    [System.NonSerialized]
    public Vector2 flingVector2 = new Vector2();

    /// <summary>
    /// Runs after all Update calls, so the target's movement this frame is already applied; with no
    /// target nothing happens.
    /// </summary>
    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
    // update by BPC
        UpdateByBPC();
	   
    }

    private void ComputeViewRaduis()
    {
        viewRaduis = Mathf.Sqrt(preferHeight * preferHeight + preferDistance * preferDistance);
    }

    private void CheckTargetToTheCameraDir()
    {
        rotationAngle = MathUtil.AngleAroundAxis(target.transform.forward, transform.forward, Vector3.up);
    }

    private void RotateTargetToCameraDir()
    {
        float deltaTime = Mathf.Clamp(Time.deltaTime, 0, 0.05f);
        // Turns the target about targetCenter by 0.3 of the stored angle each call, e.g. a stored
        // 90 turns it 27 this frame; targetCenter must be set on this path.
        target.transform.RotateAround(targetCenter.position, Vector3.up, rotationAngle * 0.3f );
    }


    public void SetInitCameraDir()
    {
        // Snaps behind the target along its yaw, then takes one smoothed look-at step rather than
        // an instant one.
        ComputerPosition_Imeditately(target.eulerAngles.y);
        LookAtTarget();
    }

    /// <summary>
    /// Places the camera at angleY without easing, then forces its yaw to angleY while keeping
    /// pitch and roll.
    /// </summary>
    public void InitCameraDir(float angleY)
    {
        ComputerPosition_Imeditately(angleY);
        Vector3 angle = transform.eulerAngles;
        transform.eulerAngles = new Vector3(angle.x, angleY, angle.z);
        Debug.Log(" angle y=" + angleY + " euler angle y="+transform.eulerAngles.y);
    }

    private void FollowTargetByTargetDir()
    {
        ComputerPosition(target.eulerAngles.y);
    }

    private void FollowTargetByCurDir()
    {
        // Passing the camera's own yaw makes the angle lerp a no-op, so only the position eases
        // back toward the stored distance and height.
        ComputerPosition(transform.eulerAngles.y);
    }

    private void RotateCamare(Vector2 delta)
    {

        // Yaw orbit about the pivot, scaled by 3 per second of frame time: delta.x 100 at 0.02 s
        // turns 6.
        transform.RotateAround(targetPosition, Vector3.up, delta.x * Time.deltaTime * 3);

        float angle = MathUtil.AngleAroundAxis(transform.forward, Vector3.up, Vector3.Cross(transform.forward, Vector3.up));
        float top = 170;
        float bottom = 100;
        // Pitch is applied only while the absolute forward-to-up angle lies strictly between 100
        // and 170; if the step pushes it outside that range, the next block rotates back by the
        // same amount.
        bool pitched = Mathf.Abs(angle) < top && Mathf.Abs(angle) > bottom;
        if (pitched)
        {
            transform.RotateAround(targetPosition, transform.right, -delta.y * Time.deltaTime * 3);
        }

        angle = MathUtil.AngleAroundAxis(transform.forward, Vector3.up, Vector3.Cross(transform.forward, Vector3.up));
        if (pitched && (Mathf.Abs(angle) >= top || Mathf.Abs(angle) <= bottom))
        {
            transform.RotateAround(targetPosition, transform.right, delta.y * Time.deltaTime * 3);
        }

        angle = MathUtil.AngleAroundAxis(transform.forward, Vector3.up, Vector3.Cross(transform.forward, Vector3.up));

        // Re-projects the camera onto the sphere of radius viewRaduis around the pivot and stores
        // the resulting height and distance for the follow step.
        goodPosition = targetPosition + Target2Cam.normalized * viewRaduis;
        SetToGoodPosition();
    }


    /// <summary>
    /// Unlike RotateCamare, there is no factor of 3, no pitch, and no write-back of height and
    /// distance.
    /// </summary>
    public void RotateCamareX(float x)
    {
        transform.RotateAround(targetPosition, Vector3.up, x * Time.deltaTime);
    }


    private void Init()
    {
        // Bit mask holding only the CameraFollowAdjust layer, used by the adjust raycasts.
        lay_ForAdjustPot = 1 << LayerMask.NameToLayer(MLayer.CameraFollowAdjust);
    }

    private bool ComputerTheFootPlane()
    {
        int layMask = lay_ForAdjustPot;
        ray.origin = targetPosition;
        ray.direction = Vector3.down;
        // Casts at most 2 units down from the pivot; footY is set 0.2 above the hit and left
        // unchanged on a miss.
        bool bHitTarget = Physics.Raycast(ray, out hit, 2, layMask);
        if (bHitTarget)
        {

            footY = hit.point.y + 0.2f;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns targetPosition unchanged, so rays from the foot start at the pivot.
    /// </summary>
    private Vector3 TargetFootPostion
    {
        get
        {
            Vector3 footPosition = targetPosition;
            return footPosition;
        }
    }


    /// <summary>
    /// Also overwrites the target2Cam field with the unnormalized offset, which SetTargetCamDir
    /// otherwise leaves normalized.
    /// </summary>
    private Vector3 Target2Cam
    {
        get
        {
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

    /// <summary>
    /// Intersects the line through camera and pivot with the plane y = footY. t scales the
    /// pivot-to-camera offset so that subtracting it from the camera lands at that height. It
    /// returns false, keeping the previous point, when no ground is found.
    /// </summary>
    private bool ComputeTarget2CamInteractWithFootPlane()
    {
        bool bTheFootPlane = ComputerTheFootPlane();
        if (!bTheFootPlane)
        {
            return false;
        }
        Vector3 target2CamDir = transform.position - targetPosition;

        float footPlaneY = footY;
        float t = (transform.position.y - footPlaneY) / target2CamDir.y;
        interactPotOnFootPlane.x = transform.position.x - target2CamDir.x * t;
        interactPotOnFootPlane.z = transform.position.z - target2CamDir.z * t;
        interactPotOnFootPlane.y = footPlaneY;
        return true;
    }

    private void PreCompute()
    {
        // Recomputed every frame so inspector edits to preferHeight or preferDistance apply at
        // once.
        ComputeViewRaduis();
    }

    /// <summary>
    /// Casts from the pivot toward the camera up to viewRaduis + 1. A hit places the camera 1 unit
    /// back toward the pivot, but never nearer than 0.5 nor behind the pivot: a hit at 6 gives 5,
    /// and a hit at 1.2 or 0.8 gives 0.5.
    /// </summary>
    private void AdjustPosition()
    {
        SetTargetCamDir();
        // Relies on SetTargetCamDir having just normalized target2Cam.
        goodPosition = targetPosition + target2Cam * viewRaduis;
        int layMask = lay_ForAdjustPot;

        ray.origin = targetPosition;
        ray.direction = target2Cam;
        float offsetDir = 1.0f;
        bool hitTarget = Physics.Raycast(ray, out hit, viewRaduis + offsetDir, layMask);
        if (hitTarget)
        {
            Vector3 adjustPot = hit.point;
            adjustPot -= ray.direction * offsetDir;
            if (Vector3.Distance(ray.origin, adjustPot) < 0.5f || Vector3.Dot(adjustPot - ray.origin, target2Cam) < 0)
            {
                adjustPot = ray.origin + ray.direction * 0.5f;
            }
            // The clamped point is stored in hit so SetToHitPosition reads it.
            hit.point = adjustPot;
        }

        if (hitTarget)
        {
            SetToHitPosition();
            isAdjust = true;
        }
        else if (isAdjust)
        {
            SetToGoodPosition();
            isAdjust = false;
        }


        Debug.DrawLine(ray.origin, ray.origin + ray.direction * viewRaduis);
        if (hitTarget)
        {
            Debug.DrawLine(ray.origin, hit.point,Color.red);
        }

    }


    /// <summary>
    /// Same pattern as AdjustPosition, but it casts from TargetFootPostion along targetFoot2Cam up
    /// to viewRaduis, backing off 0.5 with a 0.3 minimum.
    /// </summary>
    private void AdjustPosition_old()
    {
        SetTargetCamDir();
        goodPosition = targetPosition + target2Cam * viewRaduis;
        int layMask = lay_ForAdjustPot;

        ray.origin = TargetFootPostion;
        ray.direction = targetFoot2Cam;
        bool hitTarget = Physics.Raycast(ray, out hit, viewRaduis, layMask);
        float offsetDir = 0.5f; 
        if (hitTarget)
        {
            Vector3 adjustPot = hit.point;
            adjustPot -= ray.direction * offsetDir;
            if (Vector3.Distance(ray.origin, adjustPot) < 0.3f)
            {
                adjustPot = ray.origin + ray.direction * 0.3f;
            }
            hit.point = adjustPot;
        }

        if (hitTarget)
        {
            SetToHitPosition();
            isAdjust = true;
        }
        else if (isAdjust)
        {
            SetToGoodPosition();
            isAdjust = false;
        }


        Debug.DrawLine(ray.origin, ray.origin + ray.direction * viewRaduis);
        if (hitTarget)
        {
            Debug.DrawLine(ray.origin, hit.point, Color.red);
        }
    
    }

    private void SetToGoodPosition()
    {
        transform.position = goodPosition;
        height = transform.position.y - targetPosition.y;
        // distance is the horizontal part of the offset: an offset of (0, 3, 4) gives height 3 and
        // distance sqrt(25 - 9) = 4.
        distance = Mathf.Sqrt((transform.position -targetPosition).sqrMagnitude - height * height);
    }
    private void SetToHitPosition()
    {
        transform.position = hit.point;
        height = transform.position.y - targetPosition.y;
        distance = Mathf.Sqrt((transform.position - targetPosition).sqrMagnitude - height * height);
    }

   
    private void LookAtTarget()
    {
        // Moves the look point a Time.deltaTime fraction of the way to the pivot, about 1/60 of
        // the gap at 60 fps, so the view lags the target. The look point starts at the origin
        // unless StartLookAtTarget seeded it.
        curLookAtPot = Vector3.Lerp(lastLookAtPot, targetPosition, Time.deltaTime * 1);

        transform.LookAt(curLookAtPot);
        lastLookAtPot = curLookAtPot;
    }

    private void LookAtTarget_Imeiditately()
    {
        transform.LookAt(targetPosition);
    }

    /// <summary>
    /// Yaw eases by rotationDamping * deltaTime (5 * 0.02 = 0.1 of the remaining angle). The wanted
    /// point lies distance behind the pivot along that yaw and height above it, and the camera
    /// moves a deltaTime fraction toward it.
    /// </summary>
    private void ComputerPosition(float eulerAngleY)
    {
        float wantedRotationAngle = eulerAngleY;
        float wantedHeight = targetPosition.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

       currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
       currentHeight = wantedHeight;

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        Vector3 nowPos = transform.position;
        Vector3 wantedPos = targetPosition - currentRotation * Vector3.forward * distance;
        wantedPos.y = currentHeight;
        transform.position = Vector3.Lerp(nowPos, wantedPos, Time.deltaTime * 1);
    }

    /// <summary>
    /// Same target point as ComputerPosition, reached without any easing.
    /// </summary>
    private void ComputerPosition_Imeditately(float eulerAngleY)
    {
        float wantedRotationAngle = eulerAngleY;
        float wantedHeight = targetPosition.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        currentRotationAngle = wantedRotationAngle;
        currentHeight = wantedHeight;

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = targetPosition;
        transform.position -= currentRotation * Vector3.forward * distance;
        Vector3 nowPos = transform.position;
        nowPos.y = currentHeight;
        transform.position = nowPos;
    }

    private void UpdateByBPC()
    {
        PreCompute();
        if (isFollowPlayer)
        {
            FollowTarget();
        }
        else
        {
            FollowOtherObject();
        }
    }

    public void StartLookAtTarget()
    {
        isLookAtTarget = true;
        // Seeds the look point one unit ahead of the camera, so smoothing starts from the current
        // view instead of the origin.
        lastLookAtPot = transform.position + transform.forward;
    }


    /// <summary>
    /// Order: pull toward the stored offset, orbit from input (drag takes precedence over fling),
    /// turn the player toward the camera's heading, then do the optional smoothed look-at.
    /// </summary>
    private void FollowTarget()
    {
        FollowTargetByCurDir();
        if (isOnDrageScreen)
        {
            RotateCamare(dragDelta);
        }
        else if (isStartFling)
        {
            UpdateFling();
        }


        CheckTargetToTheCameraDir();
        RotateTargetToCameraDir();
        if (isLookAtTarget)
        {
            LookAtTarget();
        }
    }

    /// <summary>
    /// Look-at runs here whatever isLookAtTarget holds.
    /// </summary>
    private void FollowOtherObject()
    {
        if (isFollowTargetByTargetDir)
        {
            FollowTargetByTargetDir();
        }
        else
        {
            FollowTargetByCurDir();
        }
        LookAtTarget();
    }


    private void UpdateFling()
    {
        // Scales the fling into a drag delta and skips once its length is under 0.2 (a fling under
        // about 6.7); the clamp of 500 yields at most 15 per axis. The fling decays by a 2 *
        // deltaTime fraction per frame, and isStartFling stays true until EndFling.
        Vector2 delta = flingVector2 * 0.03f;
        if (delta.sqrMagnitude < 0.04f)
        {
            return;
        }
        RotateCamare(delta);
        flingVector2 = Vector2.Lerp(flingVector2, Vector2.zero, Time.deltaTime * 2);
    }

    /// <summary>
    /// Each axis is clamped to plus or minus 500 before being stored for UpdateFling.
    /// </summary>
    public void OnFling(float velocityX, float velocityY)
    {
        isStartFling = true;
        velocityX = Mathf.Clamp(velocityX, -maxVelocity, maxVelocity);
        velocityY = Mathf.Clamp(velocityY, -maxVelocity, maxVelocity);
        flingVector2.Set(velocityX, velocityY);
    }
    public void EndFling()
    {
        isStartFling = false;
    }
}
