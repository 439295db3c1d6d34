using UnityEngine;

/// <summary>
/// Orbit camera of the 3D view: it circles targetCenter (the cue ball, or the point the rolling
/// balls gather round) at distance, with a pitch and a yaw that ease toward IdealPitch and
/// IdealYaw. Drags and flings turn it; while aiming it turns target (the cue) round targetCenter
/// to the camera's yaw. Target, fling and damping come from CameraSmoothFollow.
/// </summary>
public class CameraSF : CameraSmoothFollow
{
    // Same limits as CameraSmoothFollow's: forward stays 100°..170° from up.
    public float minPitch = 10f;
    public float maxPitch = 80f;

    [System.NonSerialized]
    public bool smoothPosition = true;
    [System.NonSerialized]
    public bool isRotateTargetToCameraDir;

    private float idealPitch = 30f;
    private float idealYaw;
    private float pitch = 30f;
    private float yaw;
    private bool isDynamicFollow;

    public float IdealPitch
    {
        get { return idealPitch; }
        set { idealPitch = value; }
    }

    public float IdealYaw
    {
        get { return idealYaw; }
        set { idealYaw = value; }
    }

    public float Pitch
    {
        get { return pitch; }
    }

    public bool IsFineAdjust { get; set; }

    /// <summary>
    /// Without smoothing the camera takes the ideal angles in the next frame, so it stays under
    /// the finger while dragging.
    /// </summary>
    void LateUpdate()
    {
        if (targetCenter == null)
        {
            return;
        }

        if (!isOnDrageScreen && isStartFling)
        {
            UpdateFling();
        }

        if (smoothPosition)
        {
            float t = rotationDamping * Time.deltaTime;
            pitch = Mathf.LerpAngle(pitch, idealPitch, t);
            yaw = Mathf.LerpAngle(yaw, idealYaw, t);
        }
        else
        {
            pitch = idealPitch;
            yaw = idealYaw;
        }

        PlaceCamera();

        // The cue is not turned while the camera follows the rolling balls.
        if (isRotateTargetToCameraDir && !isDynamicFollow && target != null)
        {
            float angle = MathUtil.AngleAroundAxis(target.forward, transform.forward, Vector3.up);
            target.RotateAround(targetCenter.position, Vector3.up, angle);
        }
    }

    private void PlaceCamera()
    {
        Quaternion rotation = Quaternion.Euler(pitch, yaw, 0);
        transform.rotation = rotation;
        transform.position = targetCenter.position - rotation * Vector3.forward * distance;
    }

    /// <summary>
    /// The same turn rate as CameraSmoothFollow: 3° per pixel-second of drag. Dragging up lowers
    /// the camera.
    /// </summary>
    public void OnDrag(Vector2 delta)
    {
        idealYaw += delta.x * Time.deltaTime * 3;
        idealPitch = Mathf.Clamp(idealPitch - delta.y * Time.deltaTime * 3, minPitch, maxPitch);
    }

    /// <summary>
    /// As in CameraSmoothFollow, the fling turns the camera by 0.03 of its speed each frame and
    /// decays; it stops turning below a raw speed of about 6.67.
    /// </summary>
    private void UpdateFling()
    {
        Vector2 delta = flingVector2 * 0.03f;
        if (delta.sqrMagnitude < 0.04f)
        {
            return;
        }
        OnDrag(delta);
        flingVector2 = Vector2.Lerp(flingVector2, Vector2.zero, Time.deltaTime * 2);
    }

    /// <summary>
    /// Fine aiming turns the yaw at the 2D fine adjust's rate (0.7° per pixel-second) and
    /// without smoothing, until the finger lifts.
    /// </summary>
    public void RotateCamareY(float y)
    {
        IsFineAdjust = true;
        smoothPosition = false;
        idealYaw += y * 0.7f * Time.deltaTime;
    }

    /// <summary>
    /// Angles received from the opponent; the camera eases to them.
    /// </summary>
    public void SetAngle(float idealPitch, float idealYaw, bool isFineAdjust)
    {
        this.idealPitch = idealPitch;
        this.idealYaw = idealYaw;
        IsFineAdjust = isFineAdjust;
        smoothPosition = true;
    }

    /// <summary>
    /// Looks along angleY at once, without easing.
    /// </summary>
    public new void InitCameraDir(float angleY)
    {
        idealYaw = angleY;
        yaw = angleY;
        pitch = idealPitch;
        PlaceCamera();
    }

    public void StartDynamicFollow()
    {
        isDynamicFollow = true;
    }

    public void EndDynamicFollow()
    {
        isDynamicFollow = false;
    }
}
