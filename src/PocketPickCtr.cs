using UnityEngine;

/// <summary>
/// Call-pocket markers: one over each pocket, in PoolRule's hole order (0 top left, 1 top middle,
/// 2 top right, 3 bottom right, 4 bottom middle, 5 bottom left). ShowAll offers every pocket in
/// green, a press and release on the same marker picks it, and MarkPick shows the called pocket
/// in red.
/// </summary>
public class PocketPickCtr : MonoBehaviour
{
    public Renderer[] pickRenderers;
    /// <summary>
    /// Screen distance in pixels from a marker's centre that still counts as touching it.
    /// </summary>
    public float pickRadius = 40;
    private bool m_Picking;
    private int m_DownPocketId = -1;

    public void _Reset()
    {
        m_DownPocketId = -1;
        Hide();
    }

    public void ShowAll()
    {
        m_Picking = true;
        Texture green = ResourceMgr.Instance().M_TexResourceMgr.pickGreen_Tex;
        for (int i = 0; i < pickRenderers.Length; i++)
        {
            pickRenderers[i].gameObject.SetActiveRecursively(true);
            pickRenderers[i].material.mainTexture = green;
        }
    }

    public void Hide()
    {
        m_Picking = false;
        for (int i = 0; i < pickRenderers.Length; i++)
        {
            pickRenderers[i].gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Shows only the called pocket; -1 (none called) shows nothing.
    /// </summary>
    public void MarkPick(int id)
    {
        Hide();
        if (id < 0)
        {
            return;
        }
        pickRenderers[id].gameObject.SetActiveRecursively(true);
        pickRenderers[id].material.mainTexture = ResourceMgr.Instance().M_TexResourceMgr.pickRed_Tex;
    }

    public void CheckPocketPickDown(Vector2 pot)
    {
        m_DownPocketId = m_Picking ? GetPocketId(pot) : -1;
    }

    /// <summary>
    /// The picked pocket 0-5, or -1 when no pick is offered or the release is not on the marker
    /// that was pressed.
    /// </summary>
    public int CheckPocketPickUp(Vector2 pot)
    {
        int id = -1;
        if (m_Picking && m_DownPocketId != -1 && GetPocketId(pot) == m_DownPocketId)
        {
            id = m_DownPocketId;
        }
        m_DownPocketId = -1;
        return id;
    }

    int GetPocketId(Vector2 pot)
    {
        Camera camera = GameMgr.Instance().M_PlaySceneCtr.CurrentCamera;
        for (int i = 0; i < pickRenderers.Length; i++)
        {
            Vector3 screen = camera.WorldToScreenPoint(pickRenderers[i].transform.position);
            float dx = screen.x - pot.x;
            float dy = screen.y - pot.y;
            if (dx * dx + dy * dy < pickRadius * pickRadius)
            {
                return i;
            }
        }
        return -1;
    }
}
