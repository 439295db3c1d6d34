/*
 * Shows the aiming aid for a shot by copying the table positions of one pool ball and three line
 * blockers into this Unity object and three two-point line renderers, and tints the ball to show
 * whether its placement is valid. SetAimBall must supply the four pool objects before UpdatePot
 * runs, since UpdatePot reads them on every call.
 */
using UnityEngine;

public class AimBallCtr : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public LineRenderer targetLineRender;
    public LineRenderer selfLineRenderer;
    public Color whiteColor = new Color(1, 1, 1, 0.63529411764705880f);
    public Color redColor = new Color(1, 0, 0, 0.63529411764705880f);
    public Renderer ballRenderer;
    private PoolObject m_aimBall;
    private PoolBlocker m_aimLine;
    private PoolBlocker m_targetMoveLine;
    private PoolBlocker m_SelfMoveLine;
    void Start()
    {
        Init();
    }
    void Update()
    {
    }

    public void SetAimBall(PoolObject aimBall, PoolBlocker aimLine,PoolBlocker targetMoveLine,PoolBlocker selfMoveLine)
    {
        m_aimBall = aimBall;
        m_aimLine = aimLine;
        m_targetMoveLine = targetMoveLine;
        m_SelfMoveLine = selfMoveLine;
    }

    public void UpdatePot()
    {
        Util3D.SetItemVisible(gameObject, m_aimBall.visible, true);
        Vector3 pot_pos = m_aimBall.MapPot2Real();
        // Lifts the marker 2.75 units on y above its mapped table position; the lines use the same
        // offset.
        pot_pos.y += 2.75f;
        transform.localPosition = pot_pos;

        // Lines are refreshed only while this object is active after the visibility update above.
        if (gameObject.active)
        {
            UpdateLineRender(m_aimLine, lineRenderer);
            UpdateLineRender(m_targetMoveLine, targetLineRender);
            UpdateLineRender(m_SelfMoveLine, selfLineRenderer);
        }
    }

    public void UpdateLineRender(PoolBlocker line, LineRenderer lineRenderer)
    {
        Util3D.SetItemVisible(lineRenderer.gameObject, line.visible, true);
        start = line.MapPot2Real_Start();
        end = line.MapPot2Real_End();
       
        // Both endpoints take the end point's height plus 2.75, so each line is drawn level even
        // if the two mapped heights differ.
        start.y = end.y = end.y + 2.75f;
        lineRenderer.SetPosition(0, start);
        lineRenderer.SetPosition(1, end);
        
    }
    /// <summary>
    /// Scratch endpoints shared by every UpdateLineRender call; they hold the last line drawn.
    /// </summary>
    private Vector3 start;
    private Vector3 end;
    /// <summary>
    /// 更新白球颜色
    /// </summary>
    /// <param name="isValid">如果是合法的白球位置就真 ，不合法的就假</param>
    public void UpdateBallColor(bool isValid) 
    {
        // Reading Renderer.material gives this renderer its own material instance, so the tint
        // changes only this ball.
        ballRenderer.material.SetColor(
            "_Color",
            isValid ? whiteColor : redColor
        );
    }

    /// <summary>
    /// Runs from Start; only the aim line is hidden here, and the other two renderers are left as
    /// they are.
    /// </summary>
    public void Init()
    {
        Util3D.SetItemVisible(lineRenderer.gameObject, false);
    }
}
