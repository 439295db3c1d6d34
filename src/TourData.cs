/*
 * Tournament state for seven rooms of two seats each. Update clears every room and reseats each
 * player reported by the server into the room given by its RoomNum and the seat given by its
 * InRoomNo. GetValidPlayerCount counts filled seats in the first four rooms.
 */
using System.Collections.Generic;
using com.zenradex.proto;

public class TourData
{
    public bool isValid;


    public IList<CCTourPlayerState> tourPlayerStates;
    public TourRoomData[] tourRoomDatas;


    public TourData()
    {
        tourRoomDatas = new TourRoomData[7];
        for (int i = 0; i < tourRoomDatas.Length; i++)
        {
            tourRoomDatas[i] = new TourRoomData(i);
        }
    }

    public void Init()
    {
        isValid = false;
    }

    /// <summary>
    /// Unlike Init, this also clears every seat.
    /// </summary>
    public void InitAll()
    {
        isValid = false;
        for (int i = 0; i < tourRoomDatas.Length; i++)
        {
            tourRoomDatas[i].Init();
        }
    }

    public void Update(CCTourRoomStateResponse data)
    {
        isValid = true;

        // Keeps the message's list reference.
        tourPlayerStates = data.TourPlayerStatesList;

        UnityEngine.Debug.Log("========  tour update ========");
        for(int i=0;i<tourPlayerStates.Count;i++)
        {
            UnityEngine.Debug.Log(" tourdata i:"+i+" usid="+tourPlayerStates[i].UserId+" usname="+tourPlayerStates[i].UserName+" state="+tourPlayerStates[i].InRoomState+ " room num" + tourPlayerStates[i].RoomNum + " usericon=" + tourPlayerStates[i].UserIcon + " isrobot=" + tourPlayerStates[i].IsAi + " in_room_no=" + tourPlayerStates[i].InRoomNo + " camp=" + tourPlayerStates[i].Camp +" left_ball_count=" + tourPlayerStates[i].LeftBallCount +" play_id="+tourPlayerStates[i].PlayId);
        }
        UnityEngine.Debug.Log("========  tour update  end ========");

        for (int i = 0; i < tourRoomDatas.Length; i++)
        {
            tourRoomDatas[i].Init();
        }

        foreach(CCTourPlayerState state in tourPlayerStates)
        {
            int roomNo = state.RoomNum;
            // RoomNum must be 0 to 6 to index the seven rooms.
            tourRoomDatas[roomNo].UpdateTourRoomPlayer(state);
        }
    }

    public int GetValidPlayerCount()
    {
        int count = 0;
        // Only rooms 0 to 3 are counted, so the result is at most 8.
        for (int i = 0; i < 4; i++)
        {
            if (tourRoomDatas[i].player1.isValid)
            {
                count++;
            }
            if (tourRoomDatas[i].player2.isValid)
            {
                count++;
            }

        }
        return count;
    }
}

public class TourRoomData
{
    public TourRoomPlayer player1;
    public TourRoomPlayer player2;

    private int count;
    private int id;
    public TourRoomData(int id)
    {
        this.id = id;
        player1 = new TourRoomPlayer();
        player2 = new TourRoomPlayer();
    }

    public void Init()
    {
        player1.Init();
        player2.Init();
        count = 0;
    }


    /// <summary>
    /// InRoomNo 0 fills player1 and any other value fills player2; a second state for the same seat
    /// overwrites the first.
    /// </summary>
    public void UpdateTourRoomPlayer(CCTourPlayerState state)
    {
        if (state.InRoomNo == 0)
        {
            player1.Update(state);
        }
        else
        {
            player2.Update(state);
        }
    }

}

public class TourRoomPlayer
{
    public bool isValid;
    public string id;
    public string name;
    public int inRoomState;
    public int roomNo;
    public int icon;

    public bool isAi;
    public bool isSelf;

    public int in_room_no;
    public int camp;

    public int left_ball_count;
    public string left_ball_count_str;
    public int play_id;
    public TourRoomPlayer()
    {
        isValid = false;
    }
    public void Init()
    {
        isValid = false;
    }

    /// <summary>
    /// Copies one server player state and marks the seat filled. UserId must be non-null because
    /// Equals is called on it to set isSelf.
    /// </summary>
    public void Update(CCTourPlayerState state)
    {
        isValid = true;
        id = state.UserId;
        name = state.UserName;
        inRoomState = state.InRoomState;
        roomNo = state.RoomNum;
        icon = state.UserIcon;
        isAi = state.IsAi;
        isSelf = (id.Equals(GameData.Instance().playerData.id));

        in_room_no = state.InRoomNo;
        camp = state.Camp;

        left_ball_count = state.LeftBallCount;
        play_id = state.PlayId;
        // Shows one fewer than the count, e.g. 8 becomes "x7".
        left_ball_count_str = "x" + (left_ball_count - 1);
    }

}
