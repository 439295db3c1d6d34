using UnityEngine;

/// <summary>
/// The cue on the table. PoolCtr moves and turns this object; it holds the local player's and the
/// opponent's cue models as children and shows the one whose turn it is.
/// </summary>
public class CueCtr : MonoBehaviour
{
    /// <summary>
    /// Off while the intro animation sets up its game: SetVisible then keeps the models it has.
    /// </summary>
    public bool IsCanChangeCue = true;
    private GameObject m_SelfCue;
    private GameObject m_OppoCue;
    private int m_SelfCueId = -1;
    private int m_OppoCueId = -1;

    /// <summary>
    /// Hides or shows the whole cue (PoolCtr.CueVisible reads this object's active). On showing,
    /// a model whose cue id changed is loaded first.
    /// </summary>
    public void SetVisible(bool visible, bool isSelfTurn, int selfCueId, int oppoCueId)
    {
        gameObject.active = visible;
        if (!visible)
        {
            return;
        }
        if (IsCanChangeCue)
        {
            if (selfCueId != m_SelfCueId)
            {
                UpdateSelfCue(selfCueId, isSelfTurn);
            }
            if (oppoCueId != m_OppoCueId)
            {
                UpdateOppoCue(oppoCueId, isSelfTurn);
            }
        }
        ShowTurnCue(isSelfTurn);
    }

    public void UpdateSelfCue(int id, bool isSelfTurn)
    {
        ObjResourceMgr objMgr = ResourceMgr.Instance().M_ObjResourceMgr;
        objMgr.Load_SelfCue_Prefab(id);
        if (m_SelfCue != null)
        {
            Destroy(m_SelfCue);
        }
        m_SelfCue = CreateCue(objMgr.m_SelfCue_Prefab, id);
        m_SelfCueId = id;
        ShowTurnCue(isSelfTurn);
    }

    public void UpdateOppoCue(int id, bool isSelfTurn)
    {
        ObjResourceMgr objMgr = ResourceMgr.Instance().M_ObjResourceMgr;
        objMgr.Load_OppoCue_Prefab(id);
        if (m_OppoCue != null)
        {
            Destroy(m_OppoCue);
        }
        m_OppoCue = CreateCue(objMgr.m_OppoCue_Prefab, id);
        m_OppoCueId = id;
        ShowTurnCue(isSelfTurn);
    }

    /// <summary>
    /// Where the cue's model is not there (missing art), an empty object named for the cue stands in its place.
    /// </summary>
    GameObject CreateCue(GameObject prefab, int id)
    {
        GameObject cue = prefab != null ? Instantiate(prefab) as GameObject : new GameObject("Cue" + id);
        cue.transform.parent = transform;
        cue.transform.localPosition = Vector3.zero;
        cue.transform.localRotation = Quaternion.identity;
        return cue;
    }

    void ShowTurnCue(bool isSelfTurn)
    {
        if (m_SelfCue != null)
        {
            m_SelfCue.SetActiveRecursively(isSelfTurn);
        }
        if (m_OppoCue != null)
        {
            m_OppoCue.SetActiveRecursively(!isSelfTurn);
        }
    }
}
