/*
 * Stores daily task progress keyed by the string form of each task id, plus the list of task ids
 * offered today. Server messages arrive through UpdateData. It skips a message whose LastTime
 * equals the stored one; otherwise it merges the task records and replaces the day's id list. A
 * lookup returns the stored record, or creates and stores a new record with state and count zero.
 */
using System.Collections.Generic;
using com.zenradex.proto;

public class TaskData : RWData
{
    /// <summary>
    /// 保存的key
    /// </summary>
    public static readonly string prefsKey = "TaskData";

    /// <summary>
    /// string是DailyTask的id
    /// </summary>
    public Dictionary<string, DD_DailyTask> dailyTaskDatas;

    /// <summary>
    /// Starts as ids 0 to 3 and is reset to them whenever its count is not four.
    /// </summary>
    public List<int> curDayIds;

    /// <summary>
    /// LastTime of the last server message that was applied; 0 until one is applied.
    /// </summary>
    public long last_time;

    /// <summary>
    /// 构造
    /// </summary>
    public TaskData()
    {
        dailyTaskDatas = new Dictionary<string, DD_DailyTask>();
        InitCurDayIds();

        last_time = 0;
    }

    /// <summary>
    /// 从本地获取DD_DailyTask
    /// 如果不存在，创建默认的
    /// </summary>
    /// <returns></returns>
    public DD_DailyTask Get_DD_DailyTask(DailyTaskData data)
    {
        // Same create-on-miss lookup as GetById, keyed by the table row's m_Id.
        string key = Key(data.m_Id);

        if (dailyTaskDatas.ContainsKey(key))
        {
            return dailyTaskDatas[key] as DD_DailyTask;
        }
        else
        {
            DD_DailyTask dd = new DD_DailyTask(data.m_Id, 0, 0);
            dailyTaskDatas.Add(key, dd);
            return dd;
        }
    }

    public DD_DailyTask GetById(int id)
    {
        string key = Key(id);

        if (dailyTaskDatas.ContainsKey(key))
        {
            return dailyTaskDatas[key] as DD_DailyTask;
        }
        else
        {
            DD_DailyTask dd = new DD_DailyTask(id, 0, 0);
            dailyTaskDatas.Add(key, dd);
            return dd;
        }
    }

    private void InitCurDayIds()
    {
        if (curDayIds == null)
        {
            curDayIds = new List<int>();
        }
        curDayIds.Clear();
        curDayIds.Add(0);
        curDayIds.Add(1);
        curDayIds.Add(2);
        curDayIds.Add(3);
    }

    public List<int> GetCurDayIds()
    {
        //安全
        if (curDayIds.Count != 4)
        {
            // A server list with any count other than four ids is replaced by the defaults here.
            InitCurDayIds();
        }

        return curDayIds;
    }


    public void Clear()
    {
        // Clears only the task records; curDayIds and last_time keep their values.
        dailyTaskDatas.Clear();
    }


    /// <summary>
    /// 用协议更新数据
    /// </summary>
    /// <param name="data"></param>
    public void UpdateData(CCDailyTaskData data)
    {
        // A message with an unchanged LastTime is skipped entirely, including its items and id
        // list.
        if (last_time == data.LastTime)
        {
            return;
        }
        last_time = data.LastTime;
        // Merges the records: any record not in the message stays as it is.
        UpdateItems(data.ItemsList);


        UnityEngine.Debug.Log("*************  cur day ids count=" + data.ItemIdsCount);
        if (curDayIds == null)
        {
            curDayIds = new List<int>();
        }
        else
        {
            curDayIds.Clear();
        }
        for (int i = 0; i < data.ItemIdsCount; i++)
        {
            curDayIds.Add(data.ItemIdsList[i]);
        }
    }

    private void UpdateItem(CCRecordItem item)
    {
        string key = Key(item.Id);

        if (dailyTaskDatas.ContainsKey(key))
        {
            dailyTaskDatas[key].Update(item);
        }
        else
        {
            DD_DailyTask daily = new DD_DailyTask(item);
            dailyTaskDatas.Add(key, daily);
        }
    }

    private void UpdateItems(IList<CCRecordItem> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            UpdateItem(items[i]);
        }
    }


    private string Key(int id)
    {
        // Keys are decimal strings, so id 7 maps to "7".
        return id + "";
    }
}

/// <summary>
/// Per-task record of id, state and progress count, either set to zero or copied from a
/// CCRecordItem.
/// </summary>
public class DD_DailyTask
{
    public int id;
    public int state;
    public int num;

    public DD_DailyTask() { }
    public DD_DailyTask(int id, int state, int num)
    {
        this.id = id;
        this.state = state;
        this.num = num;
    }
    public DD_DailyTask(CCRecordItem item)
    {
        Update(item);
    }

    public void Update(CCRecordItem item)
    {
        id = item.Id;
        state = item.State;
        num = item.Num;
    }
}
