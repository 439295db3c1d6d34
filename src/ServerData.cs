/*
 * Keeps client-side copies of server records for achievements and owned assets, keyed by the item
 * id turned into a string. AchData and AssetData both derive from RWData and expose a prefsKey
 * string. Server messages come in through UpdateData, which merges each item into its dictionary:
 * existing entries are updated in place and unknown ids are added. Local methods add or consume
 * items between messages, such as cue durability, box and fragment counts, and icons. The DD_*
 * types are the per-item records, and each can copy itself from its protocol message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;
using com.zenradex.proto;

public class AchData : RWData
{
    public static readonly string prefsKey = "AchData";
    public Dictionary<string, DD_Ach> achs;
    public AchData()
    {
        achs = new Dictionary<string, DD_Ach>();
    }

    /// <summary>
    /// Returns the record for an achievement, creating one with state and num 0 on first request,
    /// so callers always get an entry. This method keys by data.m_KeyId, while server merges key by
    /// the numeric id as a string.
    /// </summary>
    public DD_Ach Get_DD_Ach(AchievementData data)
    {
        if (achs.ContainsKey(data.m_KeyId))
        {
            return achs[data.m_KeyId];
        }
        DD_Ach ach_data = new DD_Ach(data.m_Id, 0, 0);
        achs.Add(data.m_KeyId, ach_data);
        return ach_data;
    }
    public void UpdateData(CCAchData achData)
    {
        UpdateItems(achData.ItemsList);
    }
    private void UpdateItem(CCRecordItem item)
    {
        string key = Key(item.Id);
        if (achs.ContainsKey(key))
        {
            achs[key].Update(item);
        }
        else
        {
            DD_Ach ach = new DD_Ach(item);
            achs.Add(key, ach);
        }
    }
    private void UpdateItems(IList<CCRecordItem> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            UpdateItem(items[i]);
        }
    }

    /// <summary>
    /// Id 7 gives the key "7". Every dictionary lookup in this class goes through this form.
    /// </summary>
    private string Key(int id)
    {
        return id + string.Empty;
    }
}
public class DD_Ach
{
    public int id;

    public int state;

    public int num;
    public DD_Ach()
    {
        
    }
    public DD_Ach(int id, int state, int num)
    {
        this.id = id;
        this.state = state;
        this.num = num;
    }
    public DD_Ach(CCRecordItem item)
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
public class AssetData : RWData
{
    public static readonly string prefsKey = "AssetData";

    public Dictionary<string, DD_Cue> cues;
    public Dictionary<string, DD_Table> tables;
    public Dictionary<string, DD_Box> boxes;
    public Dictionary<string, DD_Fragment> framgents;
    public List<int> icons;
    public AssetData()
    {
        cues = new Dictionary<string, DD_Cue>();
        tables = new Dictionary<string, DD_Table>();
        boxes = new Dictionary<string, DD_Box>();
        framgents = new Dictionary<string, DD_Fragment>();
        icons = new List<int>();
    }

    /// <summary>
    /// Seeds ownership of the first cue in CueData.datas and of table 0.
    /// </summary>
    public void InitData()
    {
        AddCue(CueData.datas[0]);
        AddTable(0);
    }
    
    /// <summary>
    /// Cues, tables, boxes and fragments are merged, but the icon list is replaced as a whole.
    /// </summary>
    public void UpdateData(CCAssetData data)
    {
        UpdateCues(data.CuesList);
        UpdateTables(data.TablesList);
        UpdateBoxes(data.BoxesList);
        UpdateFragments(data.FragmentsList);
        UpdateIcons(data.IconIdsList);
    }
    
    /// <summary>
    /// Returns false both for cues that are not owned and for durability 0. A value of -1, which
    /// UseDurability never decrements, counts as enough.
    /// </summary>
    public bool IsCueDurabilityEnough(int cueId)
    {
        string key = Key(cueId);
        if (cues.ContainsKey(key))
        {
            int durability = cues[key].durability;
            if (durability == 0)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public void UseDurability(int cueId)
    {
        string key = Key(cueId);
        if (cues.ContainsKey(key))
        {
            cues[key].UseDurability();
        }
    }

    /// <summary>
    /// Adds a cue once, at its full durability. A cue that is already owned keeps its current
    /// state.
    /// </summary>
    public void AddCue(CueData data)
    {
        if (cues.ContainsKey(data.m_KeyId))
        {
            return;
        }
        int id = data.m_Id;
        int durability = data.m_Durability;
        DD_Cue ccue = new DD_Cue(id, durability);
        cues.Add(data.m_KeyId, ccue);
    }
    public bool IsOwnCue(CueData data)
    {
        return cues.ContainsKey(data.m_KeyId);
    }
    public bool IsOwnCue(int cueId)
    {
        return cues.ContainsKey(Key(cueId));
    }

    /// <summary>
    /// Composing needs at least 4 fragments of the cue's fragment type.
    /// </summary>
    public bool IsCanCompose(CueData data)
    {
        int fragmentId = FragmentData.GetFragmentIdByCueId(data.m_Id);
        int num = GetFragmentNum(fragmentId);
        return num >= 4;
    }

    public void SetCueAutoCharge(CueData data, bool autoCharge)
    {
        if (cues.ContainsKey(data.m_KeyId))
        {
            cues[data.m_KeyId].autoCharge = autoCharge;
        }
    }
    public bool IsCueAutoCharge(CueData data)
    {
        if (!cues.ContainsKey(data.m_KeyId))
        {
            return false;
        }
        return cues[data.m_KeyId].autoCharge;
    }
    /// <summary>
    /// For a cue that is not owned, this reports the cue's full durability.
    /// </summary>
    public int GetDurability(CueData data)
    {
        if (!cues.ContainsKey(data.m_KeyId))
        {
            return data.m_Durability;
        }
        return cues[data.m_KeyId].durability;
    }

    /// <summary>
    /// Refills an owned cue to its table maximum. Does nothing for cues that are not owned.
    /// </summary>
    public void FullDurability(CueData data)
    {
        if (!cues.ContainsKey(data.m_KeyId))
        {
            return;
        }
        cues[data.m_KeyId].durability = data.m_Durability;
    }

    public void UpdateCue(CCCueData data)
    {
        string key = Key(data.Id);
        if (cues.ContainsKey(key))
        {
            cues[key].Update(data);
        }
        else
        {
            DD_Cue cue = new DD_Cue(data);
            cues.Add(key, cue);
        }
    }

    public void UpdateCues(IList<CCCueData> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            UpdateCue(datas[i]);
        }
    }
    public int CueCount()
    {
        return cues.Count;
    }

    /// <summary>
    /// Returns null when the cue is not owned.
    /// </summary>
    public DD_Cue Get_DDCue(int id)
    {
        string key = Key(id);
        if (cues.ContainsKey(key))
        {
            return cues[key];
        }
        return null;
    }

    /// <summary>
    /// New tables get left_use_time -1 through the DD_Table(int) constructor.
    /// </summary>
    public void AddTable(int id)
    {
        string key = Key(id);
        if (tables.ContainsKey(Key(id)))
        {
            return;
        }
        DD_Table table = new DD_Table(id);
        tables.Add(key, table);
    }

    private void UpdateTable(CCTableData data)
    {
        string key = Key(data.Id);
        if (tables.ContainsKey(key))
        {
            tables[key].Update(data);
        }
        else
        {
            DD_Table table2 = new DD_Table(data);
            tables.Add(key, table2);
        }

    }
    public void UpdateTables(IList<CCTableData> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            UpdateTable(datas[i]);
        }
    }
    public bool IsOwnTable(TableData data)
    {
        return tables.ContainsKey(data.m_KeyId);
    }

    public bool IsOwnTable(int tableId)
    {
        return tables.ContainsKey(Key(tableId));
    }
    /// <summary>
    /// A new box starts at 1. An existing entry is incremented.
    /// </summary>
    public void AddBox(int id)
    {
        string key = Key(id);
        if (boxes.ContainsKey(key))
        {
            boxes[key].num++;
        }
        else
        {
            DD_Box box = new DD_Box(id);
            box.num = 1;
            boxes.Add(key, box);
        }
    }

    private void UpdateBox(CCBoxData data)
    {
        string key = Key(data.Id);
        if (boxes.ContainsKey(key))
        {
            boxes[key].Update(data);
        }
        else
        {
            DD_Box bx = new DD_Box(data);
            boxes.Add(key, bx);
        }
    }
    public void UpdateBoxes(IList<CCBoxData> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            UpdateBox(datas[i]);
        }
    }
    public int GetBoxNum(int id)
    {
        string key = Key(id);
        if (boxes.ContainsKey(key))
        {
            return boxes[key].num;
        }
        return 0;
    }
    /// <summary>
    /// Checks only box ids 0, 1 and 2.
    /// </summary>
    public bool HasOwnBox()
    {
        for (int i = 0; i < 3; i++)
        {
            if (GetBoxNum(i) > 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// As with boxes, the first add creates an entry with count 1.
    /// </summary>
    public void AddFragment(int id)
    {
        string key = Key(id);
        if (framgents.ContainsKey(key))
        {
            framgents[key].num++;
        }
        else
        {
            DD_Fragment fragment = new DD_Fragment(id);
            fragment.num = 1;
            framgents.Add(key, fragment);
        }
    }

    private void UpdateFragment(CCFragmentData data)
    {
        string key = Key(data.Id);
        if (framgents.ContainsKey(key))
        {
            framgents[key].Update(data);
        }
        else
        {
            DD_Fragment fragment = new DD_Fragment(data);
            framgents.Add(key, fragment);
        }
    }
    public void UpdateFragments(IList<CCFragmentData> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            UpdateFragment(datas[i]);
        }
    }
    public int GetFragmentNum(int id)
    {
        string key = Key(id);
        if (framgents.ContainsKey(key))
        {
            return framgents[key].num;
        }
        return 0;
    }

    /// <summary>
    /// Never adds a duplicate id.
    /// </summary>
    public void AddIcon(int id)
    {
        if (icons.Contains(id))
        {
            return;
        }
        icons.Add(id);
    }

    /// <summary>
    /// Replaces the list with the server's list, so locally added icons missing from the message
    /// are dropped.
    /// </summary>
    public void UpdateIcons(IList<int> datas)
    {
        icons.Clear();
        for (int i = 0; i < datas.Count; i++)
        {
            icons.Add(datas[i]);
        }
    }
    public bool IsOwnIcon(int id)
    {
        if (icons.Contains(id))
        {
            return true;
        }
        return false;
    }
    public int IconCount()
    {
        return icons.Count;
    }

    private string Key(int id)
    {
        return id + string.Empty;
    }
    
}
/// <summary>
/// Owned cue record. A durability of -1 is never decremented and always counts as enough.
/// </summary>
public class DD_Cue
{

    public int id;
    public int durability;
    public bool autoCharge;
    public long left_use_time;
    public int use_times;
    public int win_times;
    public DD_Cue()
    {
    }
    public DD_Cue(int id, int durability)
    {
        this.id = id;
        this.durability = durability;
        this.autoCharge = false;
    }
    public DD_Cue(CCCueData data)
    {
        Update(data);
    }

    /// <summary>
    /// Durability is taken from LeftUseTimes, then CueData.Update_Str is called with this record.
    /// </summary>
    public void Update(CCCueData data)
    {
        id = data.Id;
        durability = data.LeftUseTimes;
        left_use_time = data.LeftUseTime;
        autoCharge = data.AutoCharge;
        use_times = data.UseTimes;
        win_times = data.WinTimes;
        CueData.Update_Str(this);
    }

    /// <summary>
    /// Stops at 0, and -1 is left alone. Update_Str runs only when the value actually drops.
    /// </summary>
    public void UseDurability()
    {
        if (durability == -1)
        {
            return;
        }
        if (durability > 0)
        {
            durability--;

            CueData.Update_Str(this);
        }
    }
}
public class DD_Table
{
    public int id;
    public long left_use_time;

    public DD_Table()
    {

    }
    /// <summary>
    /// left_use_time is -1 for tables created locally rather than from a server message.
    /// </summary>
    public DD_Table(int id)
    {
        this.id = id;
        left_use_time = -1;
    }
    public DD_Table(CCTableData data)
    {
        Update(data);
    }
    public void Update(CCTableData data)
    {
        id = data.Id;
        left_use_time = data.LeftUseTime;
    }
}
public class DD_Box
{
    public int id;
    //数量
    public int num;

    public DD_Box()
    {
    }
    /// <summary>
    /// The count starts at 0 here; AddBox sets it itself.
    /// </summary>
    public DD_Box(int id)
    {
        this.id = id;
        this.num = 0;
    }
    public DD_Box(CCBoxData data)
    {
        Update(data);
    }

    public void Update(CCBoxData data)
    {
        id = data.Id;
        num = data.Num;
    }
}
public class DD_Fragment
{
    public int id;
    public int num;

    public DD_Fragment()
    {
    }
    /// <summary>
    /// The count starts at 0 here; AddFragment sets it itself.
    /// </summary>
    public DD_Fragment(int id)
    {
        this.id = id;
        this.num = 0;
    }
    public DD_Fragment(CCFragmentData data)
    {
        Update(data);
    }
    public void Update(CCFragmentData data)
    {
        id = data.Id;
        num = data.Num;
    }
}
