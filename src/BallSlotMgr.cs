/*
 * Builds and drives a row of 14 ball slots, seven per side. InitItems creates them once, FillBall
 * and the color updates pass work on to each BallSlot, and ClearSlot empties them. While
 * m_IsAllGray is set, filling and color updates are ignored, so after SetAllInvalid the row stays
 * empty until SetAllValid or Init clears the flag.
 */
using UnityEngine;

public class BallSlotMgr : MonoBehaviour
{

    // variable
    BallSlot[] m_BallSlots;
    bool m_IsAllGray;

    // init
    void Start()
    {
        InitItems();
    }
    public bool M_IsAllGray
    {
        get
        {
            return m_IsAllGray;
        }
        set
        {
            m_IsAllGray = value;
        }
    }

    public void InitItems()
    {
        // Returning early keeps a second call from adding another 14 slots; ClearSlot relies on
        // this to build the row on demand.
        if (m_BallSlots != null)
        {
            return;
        }
        // model
        if (m_BallSlots == null)
        {
            m_BallSlots = new BallSlot[14];
        }

        // ui
        float width = 26;
        Vector3 localPos = Vector3.zero;
        GameObject prefab = ResourceMgr.Instance().M_ObjResourceMgr.m_BallSlot_Prefab;
        for (int i = 0; i < 14; i++)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            go.transform.parent = transform;

            // The left side grows leftward from -115 and the right side rightward from 115, 26
            // apart: slot 2 sits at -167 and slot 9 at 167.
            localPos.x = i < 7 ? (-115 - i * width) : (115 + (i - 7) * width);
            go.transform.localPosition = localPos;
            go.transform.localScale = Vector3.one;

            m_BallSlots[i] = go.GetComponent<BallSlot>();
            m_BallSlots[i].SetId(-1);
        }
    }

    // methods
    public void FillBall(int id, int ballId)
    {
        if (m_IsAllGray)
        {
            return;
        }
        m_BallSlots[id].SetId(ballId);
    }

    public void UpdateUI_FillBallColor(int curPlayId)
    {
        if (m_IsAllGray)
        {
            return;
        }
        if (m_BallSlots == null)
        {
            return;
        }
        for (int i = 0; i < m_BallSlots.Length; i++)
        {
            m_BallSlots[i].UpdateColor(i, curPlayId);
        }
    }

    public void UpdateUI_LightColor(int id)
    {
        for (int i = 0; i < m_BallSlots.Length; i++)
        {
            m_BallSlots[i].unlightColor();
        }

        // Every slot is dimmed first so only the slot at id stays lit.
        m_BallSlots[id].LightColor();
    }

    /// <summary>
    /// Returns the first slot with no ball, or null when none is empty or the slots were never
    /// built.
    /// </summary>
    BallSlot GetFirstValidBallSlot()
    {
        if (m_BallSlots == null)
        {
            return null;
        }
        for (int i = 0; i < m_BallSlots.Length; i++)
        {
            if (!m_BallSlots[i].IsFilled())
            {
                return m_BallSlots[i];
            }
        }
        return null;
    }


    // reset
    public void Init()
    {
        ClearSlot();

        m_IsAllGray = false;
    }
    public void _Reset()
    {
        Init();
    }

    public void ClearSlot()
    {
        if (m_BallSlots == null)
        {
            InitItems();
            return;
        }
        for (int i = 0; i < m_BallSlots.Length; i++)
        {
            if (m_BallSlots[i] != null)
            {
                m_BallSlots[i].SetId(-1);
            }
        }
        Debug.Log(" ******* clear *****");
    }

    public void SetAllInvalid()
    {
        // Clears the slots before setting the flag, since Init resets it to false.
        Init();

        m_IsAllGray = true;
        Debug.Log(" ##################");
    }

    public void SetAllValid()
    {
        m_IsAllGray = false;
        Debug.Log(" !!!!!!!!!!!!!!!!!!!!");
    }

}
