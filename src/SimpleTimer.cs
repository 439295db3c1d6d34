/*
 * Frame-driven repeating timer. The owner calls Update every frame, and the timer raises both the
 * OnTime event and the Delegate_OnTime field once an interval has passed. It starts inactive and
 * Restart arms it. Pause and Resume stop and continue it without clearing the elapsed time, and
 * Init disarms and clears it.
 */
using UnityEngine;


public class SimpleTimer
{
    public delegate void OnTimeDelegate();

    public SimpleTimer.OnTimeDelegate Delegate_OnTime;

    private bool m_IsImmediately = false;
    private float m_Elapse = 0f;
    private bool m_Active = false;
    private bool m_IgnoreTimeScale = false;  //时间暂停是否为无视timeScale =true：无视

    private float m_Interval = 1f;

    public SimpleTimer(float interval)
    {
        m_Interval = interval;
        m_IgnoreTimeScale = false;
    }


    public SimpleTimer(float interval, bool ingroTiemScale)
    {
        m_Interval = interval;
        m_IgnoreTimeScale = ingroTiemScale;
    }

    public event OnTimeDelegate OnTime;

    public bool Active
    {
        get { return m_Active; }
    }
    public void Init()
    {
        m_IsImmediately = false;
        m_Elapse = 0f;
        m_Active = false;
    }

    ///<summary>
    ///故得使用DeltaTime来当时间计数器，才不会有所影响，使用RealTime.deltaTime代替Time.deltaTime
    ///</summary>
    public void Update()
    {
        if (!m_Active)
        {
            return;
        }
        // After Restart(true), the timer fires on the next active Update without waiting for the
        // interval.
        if (m_IsImmediately)
        {
            m_IsImmediately = false;
            m_Elapse = 0f;
            if (this.OnTime != null)
            {
                this.OnTime();
            }
            if (this.Delegate_OnTime != null)
            {
                this.Delegate_OnTime();
            }
        }
        else
        {
            m_Elapse += (m_IgnoreTimeScale ? RealTime.deltaTime : Time.deltaTime);
            if (m_Elapse > m_Interval)
            {
                if (this.OnTime != null)
                {
                    this.OnTime();
                }
                if (this.Delegate_OnTime != null)
                {
                    this.Delegate_OnTime();
                }
                // Keeps the overshoot, so with an interval of 1, an elapse of 1.03 fires and
                // carries 0.03 forward. It fires at most once per Update, even after a long frame.
                m_Elapse = m_Elapse - m_Interval;
            }
        }
    }

    public void Restart(bool isImmediately)
    {
        m_Active = true;
        m_IsImmediately = isImmediately;
        m_Elapse = 0f;
    }

    public void Pause()
    {
        m_Active = false;
    }

    public void Resume()
    {
        m_Active = true;
    }

}
