/*
 * Holds one reward entry (id, type, count) and owns the shared pool these entries come from. The
 * pool lives on the singleton from Instance(), which uses the parameterless constructor. Pool
 * entries use the three-argument constructor, so their own pool field stays null.
 */
using UnityEngine;

public class RewardDlgData : IPoolable
{
    public static RewardDlgData g_Instance;
    #region data
    public ObjectPool<RewardDlgData> pool;
    public int id;
    public int type;
    public int num;
    public RewardDlgData()
    {
        InitPool();
    }
    public RewardDlgData(int id,int type,int num)
    {
        this.id=id;
        this.type=type;
        this.num=num;
    }
    public static RewardDlgData Instance()
    {
        if (g_Instance == null)
        {
            g_Instance = new RewardDlgData();
        }
        return g_Instance;
    }

    
    public void InitPool()
    {
        pool = new ObjectPool<RewardDlgData>(4, 2);
        pool.NewObject = NewRewardDlgData;

        pool.Init();
    }

    private RewardDlgData NewRewardDlgData()
    {
        return new RewardDlgData(0,0,0);
    }

    /// <summary>
    /// Reused pool entries keep their old values until this is called, since IReset does nothing.
    /// </summary>
    public void Update(int id, int type, int num)
    {
        this.id = id;
        this.type = type;
        this.num = num;
    }

     #endregion
    public void IReset()
    {
    }

    public void IDestory()
    {

    }
}
