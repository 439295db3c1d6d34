/*
 * Singleton that keeps SHOWNUM (4) DailyTask objects for the day. Each pairs a DailyTaskData
 * definition with its saved DD_DailyTask record from GameData. Init and UpdateTask rebuild them
 * from the ids stored for the current day, while Refresh clears the saved records and draws new
 * random ids. Existing DailyTask objects are reused through Update rather than recreated.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyTaskMgr
{
	public static int NUM=7;
	public static int SHOWNUM= 4;
	public DailyTask[] tasks;

	public static DailyTaskMgr g_Instance;
	public DailyTaskMgr()
	{
	
	}

	public  static DailyTaskMgr Instance()
	{
		if(g_Instance==null)
		{
			g_Instance=new DailyTaskMgr();
		}

		return g_Instance;
	}


	public void Init()
	{
		UpdateTask();
	}

	void UpdateTask(List<int> showTaskIds)
	{
		Debug.Log(" ------ count="+showTaskIds.Count);
		if(tasks==null)
		{
			tasks=new DailyTask[SHOWNUM];
		}


		TaskData taskData=GameData.Instance().taskData;

		for(int i=0;i<SHOWNUM;i++)
		{
			// The saved id list must hold at least SHOWNUM entries, or this indexing throws.
			int id=showTaskIds[i];
			DD_DailyTask dd=taskData.GetById(id);
			
			DailyTaskData dDataAsset=DailyTaskData.GetDataById(dd.id);
			if(tasks[i]==null)
			{
				tasks[i]=new DailyTask(dDataAsset.m_Id,dDataAsset,dd);
			}else
			{
				tasks[i].Update(dd.id,dDataAsset,dd);
			}
		
		}
	}

	public void UpdateTask()
	{
		List<int> showTaskIds= GameData.Instance().taskData.GetCurDayIds();
		UpdateTask(showTaskIds);

	}

	public bool HaveRewardTaskItem()
	{
		for(int i=0;i<tasks.Length;i++)
		{
			if(tasks[i].IsUnLocked)
			{
				return true;
			}
		
		}

		return false;
	}


	public bool IsNewDay()
	{
		return true;
	}

	public void Test()
	{
		for(int i=0;i<SHOWNUM;i++)
		{
			if(i==SHOWNUM-1)
			{
				tasks[i].Test_SetNum(300);
				tasks[i].CheckUnlock();
			}
		}
	}

	public void LoadFormRecord()
	{
		TaskData taskData=GameData.Instance().taskData;

		for(int i=0;i<SHOWNUM;i++)
		{
			DD_DailyTask dd=taskData.GetById(i);

			DailyTaskData dDataAsset=DailyTaskData.GetDataById(dd.id);
			if(tasks[i]==null)
			{
				tasks[i]=new DailyTask(dDataAsset.m_Id,dDataAsset,dd);
			}else
			{
				tasks[i].Update(dd.id,dDataAsset,dd);
			}

		}
	}

	
	
	public void Refresh()
	{
		 
		GameData.Instance().taskData.Clear();
		  
		int[] tasks_ids=GetRandomTaskId(SHOWNUM);

		for(int i=0;i<SHOWNUM;i++)
		{
			int _id=tasks_ids[i];
			DailyTaskData dDataAsset=DailyTaskData.GetDataById(_id);
			DD_DailyTask dd=GameData.Instance().taskData.Get_DD_DailyTask(dDataAsset);
			if(tasks[i]==null)
			{
				tasks[i]=new DailyTask(dDataAsset.m_Id,dDataAsset,dd);
			}else
			{
				tasks[i].Update(_id,dDataAsset,dd);
			}

		}

	}

	public int[] GetRandomTaskId(int num)
	{
		int[] tasks_ids=new int[num];

		List<int> tasks_ids_lasts=new List<int>();

		for(int i=0;i<9;i++)
		{
			tasks_ids_lasts.Add(i);
		}

		for(int i=0;i<num;i++)
		{
			// Each draw removes the picked id from the pool, so one call never returns the same id
			// twice.
			int index=Random.Range(0,tasks_ids_lasts.Count-1);
			tasks_ids[i]=tasks_ids_lasts[index];

			tasks_ids_lasts.RemoveAt(index);
			Debug.Log("r i="+i+" ="+tasks_ids[i]);
		}

		return tasks_ids;


	}



	public DailyTask GetDailyTaskById(int id)
	{
		for(int i=0;i<tasks.Length;i++)
		{
			if(tasks[i].Id==id)
			{
				return tasks[i];
			}
		}
		
		return null;
	}
		
	public bool CheckUnlock(int visitId,int addNum)
	{
		//check the one 
		DailyTask dailyTask=GetDailyTaskById(visitId);
		// visitId is matched against each shown task's Id, so progress for a task not shown today
		// returns false.
		if(dailyTask==null)
		{
			Debug.Log(" ****** daily task mgr: get task by id is null ****** id="+visitId);
			return false;
		}
		// Progress is added before the unlock check and uploaded whether or not the task unlocked.
		dailyTask.Num=dailyTask.Num+addNum;
		bool isUnlock=dailyTask.CheckUnlock();

		NetMgr.Instance().UploadTaskData(dailyTask.Id,dailyTask.Num,dailyTask.State,1);

		if(isUnlock)
		{
			Flurry.FlurryLogEvent(Flurry.TASK_COMPLETE,visitId);
		}

		return isUnlock;
	}

	public void CheckAllUnlock()
	{
		for(int i=0;i<tasks.Length;i++)
		{
			 tasks[i].CheckUnlock();
		}
	}
}
