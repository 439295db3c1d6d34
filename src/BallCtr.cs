using UnityEngine;

/// <summary>
/// Script of the "Ball" prefab: the view of one PoolBall. It follows the ball's table position
/// and rolling rotation, carries the ball's shadow, and hides with it once the ball leaves the
/// table.
/// </summary>
public class BallCtr : MonoBehaviour
{
    public Renderer ballRenderer;
    private int id;
    private PoolBall m_PoolBall;
    private GameObject m_Shadow;

    public void Init(int id)
    {
        this.id = id;
        name = "Ball" + id;
        SetBallTexture(id);
    }

    public void SetShadow(GameObject shadow)
    {
        m_Shadow = shadow;
    }

    public void SetPoolBall(PoolBall ball)
    {
        m_PoolBall = ball;
    }

    /// <summary>
    /// A new rack: the view shows again with its own ball's texture (the tutorial swaps textures).
    /// </summary>
    public void Reset()
    {
        SetBallTexture(id);
        Show();
    }

    public void SetBallTexture(int texId)
    {
        ballRenderer.material.mainTexture = ResourceMgr.Instance().M_TexResourceMgr.GetBallTexById(texId);
    }

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        m_Shadow.SetActiveRecursively(true);
    }

    void Hide()
    {
        gameObject.SetActiveRecursively(false);
        m_Shadow.SetActiveRecursively(false);
    }

    /// <summary>
    /// Places the view on the ball and turns it as the ball rolled. A ball that is no longer
    /// visible is hidden here; only Show, Reset or Sync bring it back.
    /// </summary>
    public void UpdatePotAndRotation()
    {
        if (!m_PoolBall.IsVisible())
        {
            if (gameObject.active)
            {
                Hide();
            }
            return;
        }
        transform.localPosition = CenterPot;
        // Logic x,y,z map to scene z,x,y (PoolObject.MapPot2Real), and the rotation's axis maps
        // the same way.
        Quaternion q = m_PoolBall.quat;
        transform.localRotation = new Quaternion(q.y, q.z, q.x, q.w);
    }

    /// <summary>
    /// After the ball was set from the server: shown or hidden as the ball is, and placed.
    /// </summary>
    public void Sync()
    {
        if (m_PoolBall.IsVisible())
        {
            Show();
        }
        UpdatePotAndRotation();
    }

    /// <summary>
    /// Where the ball touches the table, in the balls node: the shadow and the light sit here.
    /// </summary>
    public Vector3 BottomPot
    {
        get { return m_PoolBall.MapPot2Real(); }
    }

    public Vector3 BottomPotWorld
    {
        get { return transform.parent.TransformPoint(BottomPot); }
    }

    /// <summary>
    /// World centre of the ball from its table position, also before the view has been moved.
    /// </summary>
    public Vector3 ActualPot
    {
        get { return transform.parent.TransformPoint(CenterPot); }
    }

    Vector3 CenterPot
    {
        get { return BottomPot + Vector3.up * (PoolRule.BALL_RADIUS * PoolCtr.REAL_SIMULATOR_SCALE); }
    }
}
