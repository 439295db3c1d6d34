/// <summary>
/// Joins a daily task's fixed definition (name, description, target count, reward) with its
/// progress record. In that record, num counts progress and state moves from 0 (locked) to 1
/// (unlocked) to 2 (completed). CheckUnlock moves 0 to 1 once the count reaches the target, and
/// Reward moves 1 to 2. Neither changes a completed task.
/// </summary>
public class DailyTask
{
    private int id;

    private DailyTaskData data;

    private DD_DailyTask dd_Data;

    public DailyTask(int id, DailyTaskData data, DD_DailyTask dd_Data)
    {
        this.id = id;
        this.data = data;
        this.dd_Data = dd_Data;
    }

    /// <summary>
    /// Update replaces id, definition and progress together, while Update_DD swaps only the
    /// progress record.
    /// </summary>
    public void Update(int id, DailyTaskData data, DD_DailyTask dd_Data)
    {
        this.id = id;
        this.data = data;
        this.dd_Data = dd_Data;
    }

    public void Update_DD(DD_DailyTask dd_Data)
    {
        this.dd_Data = dd_Data;
    }

    public int Id { get { return id; } }

    public string Name { get { return data.m_Name; } }

    public string Des { get { return data.m_Des; } }

    public int TargetNum { get { return data.m_TargetNum; } }

    public int RewardType { get { return data.m_RewardType; } }

    public int RewardNum { get { return data.m_RewardNum; } }

    public int CurNum { get { return dd_Data.num; } }

    /// <summary>
    /// CurNum and Num read the same field; only Num and Test_SetNum write it.
    /// </summary>
    public int Num { get { return dd_Data.num; } set { dd_Data.num = value; } }

    public int State { get { return dd_Data.state; } }

    /// <summary>
    /// Returns the state Reward would produce, without changing anything: 1 becomes 2, while 0 and
    /// 2 stay as they are.
    /// </summary>
    public int GetRewardNextState()
    {
        int s = dd_Data.state;
        if (!IsCompleted && IsUnLocked)
        {
            s++;
        }
        return s;
    }

    public bool IsLocked
    {
        get
        {
            int s = dd_Data.state;
            return s == 0;
        }
    }

    public bool IsUnLocked
    {
        get
        {
            int s = dd_Data.state;
            return s == 1;
        }
    }

    public bool IsCompleted
    {
        get
        {
            int s = dd_Data.state;
            return s == 2;
        }
    }

    public bool CheckUnlock()
    {
        if (IsCompleted)
        {
            return false;
        }
        if (CurNum >= TargetNum && IsLocked)
        {
            dd_Data.state++;
            return true;
        }
        return false;
    }

    public void Reward()
    {
        if (IsCompleted)
        {
            return;
        }
        if (IsUnLocked)
        {
            dd_Data.state++;
        }
    }

    /// <summary>
    /// An unfinished task can go past 1, for example 7 of 5 gives 1.4; a completed task always
    /// reports 1.
    /// </summary>
    public float GetPercent()
    {
        if (IsCompleted)
        {
            return 1;
        }
        return (float)(CurNum) / TargetNum;
    }

    /// <summary>
    /// The shown count is clamped to the target, so 7 of 5 displays as 5/5.
    /// </summary>
    public string GetPercentStr()
    {
        return (CurNum > TargetNum ? TargetNum : CurNum) + "/" + TargetNum;
    }

    public void Test_SetNum(int num)
    {
        dd_Data.num = num;
    }
}
