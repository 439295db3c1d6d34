// Stand-in for the game's server (see GameServer.cs): the record it keeps in memory for one player
// id, and the CCPlayer message built from it.
using System.Collections.Generic;
using com.zenradex.proto;

namespace PoolServer
{
    public class CueState
    {
        public int leftUseTimes;
        public bool autoCharge;
        public int useTimes;
        public int winTimes;
    }

    /// <summary>
    /// Progress of one daily task or achievement. state is the client's numbering: a daily task is
    /// 0 locked, 1 unlocked, 2 rewarded; an achievement holds three of those steps per level.
    /// </summary>
    public class TaskState
    {
        public int num;
        public int state;
    }

    public class PlayerRecord
    {
        public string id;
        public string name;
        public string token;
        public bool isAI;
        public long coin;
        public long gem;
        public long exp;
        public int leagueLv;
        public int region = -1;
        public string ip;

        public int cueId;
        public int iconId;
        public int tableId;
        public Dictionary<int, CueState> cues = new Dictionary<int, CueState>();
        public List<int> tables = new List<int>();
        public List<int> icons = new List<int>();
        public Dictionary<int, int> boxes = new Dictionary<int, int>();
        public Dictionary<int, int> fragments = new Dictionary<int, int>();

        // Statistics, index 0 for 8-ball and 1 for 9-ball.
        public long totalWinCoin;
        public int[] win = new int[2];
        public int[] lose = new int[2];
        public int[] winStreak = new int[2];
        public int[] tourWin = new int[2];

        public long day = -1;
        public long week = -1;
        public long weeklyWinnings;
        public long lastWeeklyWinnings;
        public long playedWeek = -1;
        public int prizedState;
        public long freeCoinsEndTime;
        public List<int> dailyBonus = new List<int>();
        public bool freeSlot;
        public long limitedTimeRestartTime = -1;
        public bool limitedTimeRestartValid;

        public long taskTime;
        public List<int> dailyTaskIds = new List<int>();
        public Dictionary<int, TaskState> dailyTasks = new Dictionary<int, TaskState>();
        public Dictionary<int, TaskState> achs = new Dictionary<int, TaskState>();

        public int Lv
        {
            get { return ExpData.GetLvByExp(exp).lv + 1; }
        }

        public void AddCue(int id)
        {
            if (cues.ContainsKey(id))
                return;
            CueState cue = new CueState();
            cue.leftUseTimes = CueData.GetCueDataById(id).m_Durability;
            cues.Add(id, cue);
        }

        public void Add(Dictionary<int, int> counts, int id, int num)
        {
            int have;
            counts.TryGetValue(id, out have);
            counts[id] = have + num;
        }

        public TaskState Task(int type, int id)
        {
            Dictionary<int, TaskState> tasks = type == Var.TASK_TYPE_ACH ? achs : dailyTasks;
            TaskState task;
            if (!tasks.TryGetValue(id, out task))
            {
                task = new TaskState();
                tasks.Add(id, task);
            }
            return task;
        }

        public CCPlayer ToPlayer()
        {
            CCAssetData.Builder asset = CCAssetData.CreateBuilder().SetCueId(cueId).SetIconId(iconId).SetTableId(tableId);
            foreach (KeyValuePair<int, CueState> c in cues)
                asset.AddCues(CCCueData.CreateBuilder().SetId(c.Key).SetLeftUseTimes(c.Value.leftUseTimes)
                    .SetAutoCharge(c.Value.autoCharge).SetUseTimes(c.Value.useTimes).SetWinTimes(c.Value.winTimes));
            foreach (int t in tables)
                asset.AddTables(CCTableData.CreateBuilder().SetId(t).SetLeftUseTime(-1));
            foreach (KeyValuePair<int, int> b in boxes)
                asset.AddBoxes(CCBoxData.CreateBuilder().SetId(b.Key).SetNum(b.Value));
            foreach (KeyValuePair<int, int> f in fragments)
                asset.AddFragments(CCFragmentData.CreateBuilder().SetId(f.Key).SetNum(f.Value));
            asset.AddRangeIconIds(icons);

            CCStatisData.Builder statis = CCStatisData.CreateBuilder().SetTotalWincoin(totalWinCoin)
                .SetWin8(win[0]).SetLose8(lose[0]).SetWinstreak8(winStreak[0]).SetTourwin8(tourWin[0])
                .SetWin9(win[1]).SetLose9(lose[1]).SetWinstreak9(winStreak[1]).SetTourwin9(tourWin[1]);

            CCOtherData.Builder other = CCOtherData.CreateBuilder().SetWeeklyWinnings(weeklyWinnings)
                .SetWeekId((int)week).SetLastRequestLeagueLv(leagueLv).SetPrizedState(prizedState)
                .SetLastWeeklyWinnings(lastWeeklyWinnings).SetFreeCoinsEndTime(freeCoinsEndTime)
                .AddRangeDailyBounsStates(dailyBonus).SetLimitedTimeRestartValid(limitedTimeRestartValid)
                .SetFreeSlot(freeSlot);

            CCDailyTaskData.Builder daily = CCDailyTaskData.CreateBuilder().SetLastTime(taskTime).AddRangeItemIds(dailyTaskIds);
            foreach (KeyValuePair<int, TaskState> t in dailyTasks)
                daily.AddItems(Item(t.Key, t.Value));
            CCAchData.Builder ach = CCAchData.CreateBuilder();
            foreach (KeyValuePair<int, TaskState> t in achs)
                ach.AddItems(Item(t.Key, t.Value));

            return CCPlayer.CreateBuilder().SetId(id).SetName(name).SetCoin(coin).SetGem(gem).SetExp(exp)
                .SetLeagueLv(leagueLv).SetRegion(region).SetToken(token ?? string.Empty)
                .SetAssetData(asset).SetStatisData(statis).SetOtherData(other)
                .SetTaskData(CCTaskData.CreateBuilder().SetDailytaskData(daily).SetAchData(ach)).Build();
        }

        static CCRecordItem Item(int id, TaskState t)
        {
            return CCRecordItem.CreateBuilder().SetId(id).SetNum(t.num).SetState(t.state).Build();
        }
    }
}
