/*
 * Static table of daily task definitions loaded from the Datas/DailyTask text resource; DTVisitId
 * names the counter kinds as integer constants. LoadData parses up to DailyTaskMgr.NUM entries and
 * turns each '#' in a description into a comma. It fills "[num]" with the target count and keeps
 * the id as a string key.
 */
using UnityEngine;

public class DTVisitId
{
	public const int VS_8BALL_1V1_TIMES=0;
	public const int VS_8BALL_TOUR_TIMES=1;
	public const int VS_9BALL_1V1_TIMES=2;

	public const int WIN_8BALL_1V1_TIEMS=3;
	public const int WIN_8BALL_TOUR_TIMES=4;
	public const int WIN_9BALL_1V1_TIMES=5;

	public const int POT_BALL_COUNT=6;

}
public class DailyTaskData 
{
	
	private static  DailyTaskData[] datas;

	//唯一id
	public int m_Id; 
	
	public string m_Name;
	
	public string m_Des;

	public int m_Type;
	public int m_TargetNum;
	public int m_RewardType;  //type of item reward
	public int m_RewardNum;  //how many item reward..

	public string m_KeyId;



	public static void LoadData()
	{
		
		int num=DailyTaskMgr.NUM;
		datas=new DailyTaskData[num];
		
		string[] info=TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/DailyTask",TxtReadUtil.SPS);
		DailyTaskData data=new DailyTaskData();
		object[] _datas=  ParseData.ParseObjects(data.GetType(),info,1,num);
		for(int i=0;i<_datas.Length;i++)
		{
			DailyTaskData ins=(DailyTaskData)_datas[i];

			ins.m_Des=ins.m_Des.Replace("#",",");

			datas[i]=ins;
			datas[i].m_KeyId=ins.m_Id+string.Empty;


			ins.m_Des=ins.m_Des.Replace("[num]",string.Empty+ins.m_TargetNum);
		}
		
	}

	public static DailyTaskData GetData(int index)
	{
		return datas[index];
	}

	public static DailyTaskData GetDataById(int id)
	{
		// Linear search by m_Id that returns null when no entry matches; LoadData must have run
		// first.
		for(int i=0;i<datas.Length;i++)
		{
			if(datas[i].m_Id==id)
			{
				return datas[i];
			}
		}
		return null;
	}
	
}
